/*
 * Saves and loads one object per named file with BinaryFormatter, under a fixed data directory
 * with a .txt extension. Write replaces the whole file. Read needs the file to exist, which Exists
 * checks, and casts the result to the requested type.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

namespace Framework.Utility
{
    public class UnityFile
    {

        private static readonly string path = "C:/Unity/CGS/Data/";
        private string filePath;
        private string fileType;

        public UnityFile(string fileName)
        {
            this.fileType = "txt";
            this.filePath = path + fileName + "." + fileType;
        }

        public static string GetPath()
        {
            return path;
        }

        public string GetFilePath()
        {
            return filePath;
        }

        public void Write(object data)
        {
            // FileMode.Create creates or truncates the file; the directory must already exist, or
            // FileStream throws DirectoryNotFoundException.
            using (FileStream file = new FileStream(filePath, FileMode.Create))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(file, data);
                file.Flush();
            }
        }

        public DataType Read<DataType>()
        {
            DataType data = default(DataType);
            FileStream file = new FileStream(filePath, FileMode.Open);
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // Throws InvalidCastException when the stored object is not a DataType; the
                // finally block still closes the file.
                data = (DataType)formatter.Deserialize(file);
                file.Flush();
            }
            finally
            {
                if (file != null) file.Dispose();
            }
            return data;
        }

        public bool Exists()
        {
            return File.Exists(filePath);
        }
    }
}
