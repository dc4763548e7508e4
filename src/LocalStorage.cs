/*
 * Saves and loads SaveDataType objects as encrypted XML files. Both directions pass through a
 * temporary plain-text file under the persistent data path, which is deleted at the end of each
 * call.
 */
using System.Xml.Serialization;
using System.IO;
using System.Text;
using UnityEngine;

public class LocalStorage
{     
    private const string TempXmlFileName = "tempxml";

    private string TempXmlFilePath
    {
        get
        {
            return Application.persistentDataPath + "/" + TempXmlFileName;
        }
    }

    public object Load(string path)
    {       
        // When the path does not exist, this returns null; the temp delete still runs, and
        // File.Delete ignores a missing file.
        object res = null;

        if (File.Exists(path) == true)
        {
            LocalStorageEncryptionProcedure.DecryptFile(path, TempXmlFilePath);

            using (FileStream stream = File.OpenRead(TempXmlFilePath))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SaveDataType));
                // The result is always deserialized as SaveDataType, so callers cast it.
                res = serializer.Deserialize(new StreamReader(stream));
            }
        }        

        File.Delete(TempXmlFilePath);
        return res;
    }

    /// <summary>
    /// data must be a SaveDataType, because the serializer is built for that type.
    /// </summary>
    public void Write(string path, System.Object data)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(SaveDataType));

        var stringWriter = new StringWriter();
        serializer.Serialize(stringWriter, data);

        var xml = stringWriter.ToString();

        using (StreamWriter sw = new StreamWriter(TempXmlFilePath, false, Encoding.UTF8))
        {
            sw.Write(xml);       
        }

        LocalStorageEncryptionProcedure.EncryptFile(TempXmlFilePath, path);
        File.Delete(TempXmlFilePath);
    }
}
