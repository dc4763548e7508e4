using System.Xml.Serialization;
using System.IO;
using System.Text;
using UnityEngine;

public class LocalStorage
{     
    private const string TempXlmFileName = "tempxml";

    private string TempXlmFilePath
    {
        get
        {
            return Application.persistentDataPath + "/" + TempXlmFileName;
        }
    }

    public object Load(string path)
    {       
        object res = null;

        if (File.Exists(path) == true)
        {
            LocalStorageEncryptionProcedure.DecryptFile(path, TempXlmFilePath);

            using (FileStream stream = File.OpenRead(TempXlmFilePath))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SaveDataType));
                res = serializer.Deserialize(new StreamReader(stream));
            }
        }        

        File.Delete(TempXlmFilePath);
        return res;
    }

    public void Write(string path, System.Object data)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(SaveDataType));

        var stringWriter = new StringWriter();
        serializer.Serialize(stringWriter, data);

        var xml = stringWriter.ToString();

        using (StreamWriter sw = new StreamWriter(TempXlmFilePath, false, Encoding.UTF8))
        {
            sw.Write(xml);       
        }

        LocalStorageEncryptionProcedure.EncryptFile(TempXlmFilePath, path);
        File.Delete(TempXlmFilePath);
    }
}
