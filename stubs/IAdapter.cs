// Stand-in for the archive host's adapter contract (IAdapter), which cannot be had here:
// only the members that AnyAdapter implements.
using System.IO;
using Fenlalio.Archive.Entities.Base;
using IAdapter.Configurations;

namespace IAdapter
{
    public interface IAdapterInterface
    {
        bool Append(string file, string path, byte[] data);
        bool Exists(string file);
        bool Exists(string file, string path);
        bool Store(string file, string path, byte[] data);
        bool Store(string file);
        bool Copy(string file, string newFile, out string errorMessage);
        bool Move(string file, ArchiveFileResourceMap resource, string destination, out string errorMessage, bool renameOnExistingFile = false, bool persistResource = false);
        bool Store(string file, string path);
        bool Store(string file, string path, bool overwrite);
        void Delete(string fileToDelete);
        void Delete(string fileToDelete, string path);
        FileInfo Retrieve(string fileToRetrieve);
        FileInfo Retrieve(string fileToRetrieve, string path);
        string GetFilePath(string fileToRetrieve, string path);
        string GetMD5Hash(string file);
        string GetSHA1Hash(string file);
        long GetSize(string file);
        string TempPath { get; }
        string StorePath { get; }
        bool StoreXmlData(string file, string xmlData);
        bool GetFileStorageData(string file, out string filePath, string path = "");
    }

    public interface IAnyAdapter
    {
        StorageResourcesManagement ResourcesManagementConf { get; set; }
        FolderPathTypeEnum AdapterType { get; set; }
        bool GetFileStorageData(string file, out string filePath, out string alias, out FolderPathTypeEnum? adapter, string path = "");
    }
}

// AnyAdapter.cs names this namespace of the host's exceptions but uses none of them.
namespace IAdapter.Exceptions
{
}
