/*
 * Resolves where an archived file lives by reading its resource map from the repository, matching
 * the map's alias to a configured storage resource, and joining that resource's path, a folder
 * chosen by the map's folder type, the caller's sub-path and the file name. The overload with
 * alias and adapter outputs also records in shared state whether the resource is in Azure mode. In
 * that case it points the result at a local copy instead and downloads the file if that copy is
 * missing. Both lookups depend on ResourcesManagementConf being set before use.
 */
using System.IO;
using IAdapter;
using Fenlalio.Archive.Entities.Base;
using IAdapter.Configurations;
using System;
using IAdapter.Exceptions;
using System.Configuration;
using AlneDex.Archive.Azure.Storage;

namespace AnyAdapter
{
    /// <summary>
    /// Holds the storage configuration and the Azure flag between calls, so one instance's lookups
    /// all share the same configuration.
    /// </summary>
    public class AnyAdapter: IAdapterInterface, IAnyAdapter
    {
        /// <summary>
        /// Compared against a resource's Mode after trimming and upper-casing.
        /// </summary>
        private const string AZURE_MODE = "AZURE";

        private FolderPathTypeEnum _adapterType;
        private StorageResourcesManagement _resourcesManagementConf;
        /// <summary>
        /// Set only by VerifyFileMapAliasIsAzure and read right after it in the second
        /// GetFileStorageData. It keeps its last value between calls.
        /// </summary>
        private bool _fileIsInAzure;
        public StorageResourcesManagement ResourcesManagementConf
        {
            get { return _resourcesManagementConf; }
            set { _resourcesManagementConf = value; }
        }
        public FolderPathTypeEnum AdapterType
        {
            get { return _adapterType; }
            set { _adapterType = value; }
        }
        public bool Append(string file, string path, byte[] data)
        {
            throw new NotImplementedException();
        }
        public bool Exists(string file)
        {
            throw new NotImplementedException();
        }
        public bool Exists(string file, string path)
        {
            throw new NotImplementedException();
        }
        public bool Store(string file, string path, byte[] data)
        {
            throw new NotImplementedException();
        }
        public bool Store(string file)
        {
            throw new NotImplementedException();
        }
        public bool Copy(string file, string newFile, out string errorMessage)
        {
            throw new NotImplementedException();
        }
        public bool Move(string file, ArchiveFileResourceMap resource, string destination, out string errorMessage, bool renameOnExistingFile = false, bool persistResource = false)
        {
            throw new NotImplementedException();
        }
        public bool Store(string file, string path)
        {
            throw new NotImplementedException();
        }
        public bool Store(string file, string path, bool overwrite)
        {
            throw new NotImplementedException();
        }
        public void Delete(string fileToDelete)
        {
            throw new NotImplementedException();
        }
        public void Delete(string fileToDelete, string path)
        {
            throw new NotImplementedException();
        }
        public FileInfo Retrieve(string fileToRetrieve)
        {
            throw new NotImplementedException();
        }
        public FileInfo Retrieve(string fileToRetrieve, string path)
        {
            throw new NotImplementedException();
        }
        public string GetFilePath(string fileToRetrieve, string path)
        {
            throw new NotImplementedException();
        }
        public string GetMD5Hash(string file)
        {
            throw new NotImplementedException();
        }
        public string GetSHA1Hash(string file)
        {
            throw new NotImplementedException();
        }
        public long GetSize(string file)
        {
            throw new NotImplementedException();
        }
        public string TempPath
        {
            get { throw new NotImplementedException(); }
        }
        public string StorePath
        {
            get { throw new NotImplementedException(); }
        }
        public bool StoreXmlData(string file, string xmlData)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Returns false with a null path when no map exists for the file. The map's alias must
        /// match a configured resource, and that resource or the global list must define a folder
        /// for the map's type. No separators are inserted, so each part must carry its own.
        /// </summary>
        public bool GetFileStorageData(string file, out string filePath, string path = "")
        {
            var fileMap = ArchiveFileResourceMapGenerated.Repository.GetFileResouceMapByTypeAndFileId(file: file);
            if (fileMap != null)
            {
                string storeRuleResourceAlias = fileMap.Alias;
                string storeResource = _resourcesManagementConf.StorageResources.Find(sr => sr.Alias.Equals(storeRuleResourceAlias)).Path;
                // Example: resource Path "D:\store\", folder "invoices\", path "2024\" and file
                // "a.pdf" give "D:\store\invoices\2024\a.pdf".
                filePath =
                    storeResource
                    + GetStorageFolder(_resourcesManagementConf.StorageResources.Find(sr => sr.Alias.Equals(storeRuleResourceAlias)), fileMap.FolderPath) + path + file;
                return true;
            }
            filePath = null;
            return false;
        }

        #region Azure things

        /// <summary>
        /// A null Mode becomes an empty string, so a resource without a mode is treated as not
        /// being in Azure.
        /// </summary>
        private string GetStorageMode(StorageResource storeResource)
        {
            if (storeResource.Mode != null)
                return storeResource.Mode;
            return string.Empty;
        }
        private bool StorageModeIsAzure(StorageResource storeResource)
        {
            // " azure " and "Azure" both match after Trim and ToUpper, while an empty mode never
            // does.
            return GetStorageMode(storeResource).Trim().ToUpper().Equals(AnyAdapter.AZURE_MODE); // is azure then
        }
        private string _resourceAliasOnFileMap = "";
        /// <summary>
        /// Looks the resource up by the map's alias and stores the Azure decision in _fileIsInAzure
        /// for the caller that follows.
        /// </summary>
        private void VerifyFileMapAliasIsAzure(ArchiveFileResourceMap fileMap)
        {
            _resourceAliasOnFileMap = fileMap.Alias;
            var resource = _resourcesManagementConf.StorageResources.Find(sr => sr.Alias.Equals(_resourceAliasOnFileMap));
            _fileIsInAzure = StorageModeIsAzure(resource);
        }

        /// <summary>
        /// Like the shorter overload, but also returns the alias and folder type, and for Azure
        /// resources swaps the path for a local copy. On a missing map all three outputs are null.
        /// </summary>
        public bool GetFileStorageData(string file, out string filePath, out string alias, out FolderPathTypeEnum? adapter, string path = "")
        {
            var fileMap = ArchiveFileResourceMapGenerated.Repository.GetFileResouceMapByTypeAndFileId(file: file);
            if (fileMap != null)
            {
                // Must run before the _fileIsInAzure check below, because that flag otherwise
                // still holds the result of an earlier call.
                VerifyFileMapAliasIsAzure(fileMap); /// desde o mapa que o alias se encontra

                string storeRuleResourceAlias = alias = fileMap.Alias;
                adapter = fileMap.FolderPath;

                // Finds the resource once and reuses it for both the base path and the folder
                // lookup.
                StorageResource storageResource = _resourcesManagementConf.StorageResources.Find(sr => sr.Alias.Equals(storeRuleResourceAlias));
                string storeResource = storageResource.Path;
                
                // This storage path is the returned value only for resources that are not in Azure
                // mode.
                filePath = storeResource
                    + GetStorageFolder(storageResource, fileMap.FolderPath) 
                    + path + file;

                /// se o arquivo esta no azure, faca a verificacao para baixar
                /// Aqui é para garantir que pode se manipular um arquivo. Fazendo também com que o retorno da Action MD5 tenha conteúdo
                if (_fileIsInAzure)
                {
                    // The local path is the Repository app setting plus the sub-path and file,
                    // without the storage folder. For example "C:\repo\" + "2024\" + "a.pdf" gives
                    // "C:\repo\2024\a.pdf". The download reads from the storage folder of the
                    // resource, and it runs only when that local file does not exist yet;
                    // overwrite is false.
                    string tempFolder = ConfigurationManager.AppSettings["Repository"]; /// aqui é para pegar a raiz do repositorio local

                    /// monta o endereco do arquivo
                    FileInfo localFile = new FileInfo(tempFolder + path + file);

                    /// muda o caminho do arquivo para o caminho do arquivo que esta em arquivo temporario
                    filePath = localFile.FullName;

                    /// se nao existe o arquivo na pasta temporaria, faca o download
                    if(!File.Exists(localFile.FullName))
                        AzureStorageFileShareHelper.DownloadFile(file, GetStorageFolder(storageResource, fileMap.FolderPath), localFile, overwrite: false);
                }

                return true;
            }
            filePath = alias = null;
            adapter = null;
            return false;
        }

        /// <summary>
        /// Folder types are matched by their ToString text. A folder defined on the resource takes
        /// precedence over the global FoldersPath list.
        /// </summary>
        private string GetStorageFolder(StorageResource storageResource, FolderPathTypeEnum adapter)
        {
            FolderPath folderPath = null;

            /// esta na estrutura StorageResource
            if (storageResource.FolderPath != null && storageResource.FolderPath.Count > 0)
                folderPath = storageResource.FolderPath.Find(f => f.Type.ToString().Equals(adapter.ToString()));

            // Also reached when the resource has a folder list but none of its entries matches
            // this type.
            if (folderPath == null)
            {
                /// monta pela estrutura principal
                folderPath = _resourcesManagementConf.FoldersPath.Find(f => f.Type.ToString().Equals(adapter.ToString()));
            }

            // One of the two lists must define the type, or folderPath is still null here.
            return folderPath.Path;
        }

        #endregion
    }
}
