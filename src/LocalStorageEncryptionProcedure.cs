/*
 * Encrypts and decrypts whole files with DES, using one constant ASCII string as both key and IV.
 * A file written by EncryptFile can therefore be read back by DecryptFile.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Cryptography;

public static class LocalStorageEncryptionProcedure
{
    private const string key = "?#]=?2c?";

    [DllImport("KERNEL32.DLL", EntryPoint = "RtlZeroMemory")]
    public static extern bool ZeroMemory(IntPtr Destination, int Length);

    public static void EncryptFile(string sInputFilename, string sOutputFilename)
    {
        FileStream fsInput = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);
        FileStream fsEncrypted = new FileStream(sOutputFilename, FileMode.Create, FileAccess.Write);

        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        // DES needs an 8-byte key and an 8-byte IV, so the constant must encode to exactly 8 ASCII
        // bytes or the setter throws.
        DES.Key = ASCIIEncoding.ASCII.GetBytes(key);
        DES.IV = ASCIIEncoding.ASCII.GetBytes(key);

        ICryptoTransform desEncrypt = DES.CreateEncryptor();
        CryptoStream cryptostream = new CryptoStream(fsEncrypted, desEncrypt, CryptoStreamMode.Write);

        // The whole input is read into one buffer sized from the file length.
        byte[] bytearrayinput = new byte[fsInput.Length];
        fsInput.Read(bytearrayinput, 0, bytearrayinput.Length);
        cryptostream.Write(bytearrayinput, 0, bytearrayinput.Length);
        // Closing the crypto stream writes the final padded block, so it must come before the
        // output is considered complete.
        cryptostream.Close();
        fsInput.Close();
        fsEncrypted.Close();
    }

    public static void DecryptFile(string sInputFilename, string sOutputFilename)
    {
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        DES.Key = ASCIIEncoding.ASCII.GetBytes(key);
        DES.IV = ASCIIEncoding.ASCII.GetBytes(key);
        
        using FileStream fsread = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);
        ICryptoTransform desdecrypt = DES.CreateDecryptor();        
        using CryptoStream cryptostreamDecr = new CryptoStream(fsread, desdecrypt, CryptoStreamMode.Read);

        using StreamWriter fsDecrypted = new StreamWriter(sOutputFilename, false, System.Text.Encoding.UTF8);
        // Reads all decrypted bytes as text and writes them out as UTF-8. A wrong key or a
        // corrupted file can make this read throw.
        fsDecrypted.Write(new StreamReader(cryptostreamDecr).ReadToEnd());

        fsDecrypted.Flush();
        fsDecrypted.Close();
        cryptostreamDecr.Close();
        fsread.Close();
    }
}
