// Stand-in for the archive host's storage configuration (IAdapter.Configurations), which cannot
// be had here: the classes the host hands to AnyAdapter.ResourcesManagementConf.
using System.Collections.Generic;

namespace IAdapter.Configurations
{
    public class StorageResourcesManagement
    {
        public List<StorageResource> StorageResources { get; set; }
        public List<FolderPath> FoldersPath { get; set; }
    }

    public class StorageResource
    {
        public string Alias { get; set; }
        public string Path { get; set; }
        public string Mode { get; set; }
        public List<FolderPath> FolderPath { get; set; }
    }

    public class FolderPath
    {
        public FolderPathType Type { get; set; }
        public string Path { get; set; }
    }

    // Matched to FolderPathTypeEnum by member name, not by value.
    public enum FolderPathType
    {
        Image,
        Document
    }
}
