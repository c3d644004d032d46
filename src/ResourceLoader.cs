/*
 * Reads a named file as text or bytes from a fixed directory prefixed directly to the name.
 */
using UnityEngine;
using System.IO;

public class ResourceLoader{
    private string savePath = "D:/";

    public string GetAllTextForFileName(string fileName){
        return File.ReadAllText(savePath + fileName);
    }

    public byte[] GetAllByteForFileName(string fileName){
        return File.ReadAllBytes(savePath + fileName);
    }
}
