/*
 * Checks where AnyAdapter says a mapped file id is stored, through both GetFileStorageData
 * overloads: the resource's own folder paths are expected ahead of the shared ones, and unmapped
 * ids give false with null outputs. For an Azure resource, the file is expected to be copied once
 * from the share folder into the Repository folder. Maps are added to the static in-memory
 * repository, which outlives each test, so every test uses its own file ids.
 */
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Fenlalio.Archive.Entities.Base;
using IAdapter;
using IAdapter.Configurations;
using Xunit;

public class AnyAdapterTests
{
    /// <summary>
    /// xUnit builds a fresh instance for each test, but all three resources are the same each time:
    /// OWN has its own Document folder, MAIN has none, and CLOUD's Mode has spaces and lower case,
    /// yet the download test expects it treated as Azure.
    /// </summary>
    private readonly AnyAdapter.AnyAdapter _adapter = new AnyAdapter.AnyAdapter
    {
        ResourcesManagementConf = new StorageResourcesManagement
        {
            StorageResources = new List<StorageResource>
            {
                new StorageResource { Alias = "OWN", Path = "/own/", FolderPath = new List<FolderPath> { new FolderPath { Type = FolderPathType.Document, Path = "owndocs/" } } },
                new StorageResource { Alias = "MAIN", Path = "/main/", Mode = "LOCAL" },
                new StorageResource { Alias = "CLOUD", Path = "/cloud/", Mode = " azure " }
            },
            FoldersPath = new List<FolderPath>
            {
                new FolderPath { Type = FolderPathType.Document, Path = "docs/" },
                new FolderPath { Type = FolderPathType.Image, Path = "images/" }
            }
        }
    };

    /// <summary>
    /// Find returns the first match, so a file id mapped twice would keep its earlier map.
    /// </summary>
    private static void Map(string file, string alias, FolderPathTypeEnum type)
    {
        ArchiveFileResourceMapGenerated.Repository.Add(new ArchiveFileResourceMap { FileId = file, Alias = alias, FolderPath = type });
    }

    [Fact]
    public void StoredPathJoinsResourceFolderPathAndFile()
    {
        Map("own.pdf", "OWN", FolderPathTypeEnum.Document);
        Map("main.png", "MAIN", FolderPathTypeEnum.Image);
        IAdapterInterface adapter = _adapter;

        // "/own/" + "owndocs/" + "2026/" + "own.pdf" gives the expected path; OWN's own Document
        // folder wins over the shared "docs/".
        Assert.True(adapter.GetFileStorageData("own.pdf", out string ownPath, "2026/"));
        Assert.Equal("/own/owndocs/2026/own.pdf", ownPath);
        // MAIN has no folders of its own, so Image falls to the shared "images/", and the default
        // empty path adds nothing.
        Assert.True(adapter.GetFileStorageData("main.png", out string mainPath));
        Assert.Equal("/main/images/main.png", mainPath);
        Assert.False(adapter.GetFileStorageData("unknown.pdf", out string unknownPath));
        Assert.Null(unknownPath);
    }

    [Fact]
    public void LocalResourceGivesPathAliasAndFolderType()
    {
        Map("local.pdf", "MAIN", FolderPathTypeEnum.Document);
        IAnyAdapter adapter = _adapter;

        // "/main/" + "docs/" + "a/" + "local.pdf", with alias and type taken from the map.
        Assert.True(adapter.GetFileStorageData("local.pdf", out string path, out string alias, out FolderPathTypeEnum? type, "a/"));
        Assert.Equal(("/main/docs/a/local.pdf", "MAIN", FolderPathTypeEnum.Document), (path, alias, type));
        Assert.False(adapter.GetFileStorageData("missing.pdf", out path, out alias, out type));
        Assert.Equal((null, null, null), (path, alias, type));
    }

    [Fact]
    public void AzureResourceIsDownloadedToRepositoryOnce()
    {
        // Both settings are joined to relative names by plain concatenation, so each must end with
        // a separator.
        string share = ConfigurationManager.AppSettings["AzureFileShare"];
        string repository = ConfigurationManager.AppSettings["Repository"];
        Directory.CreateDirectory(share + "docs/");
        File.WriteAllText(share + "docs/cloud.txt", "from the share");
        // Emptying the repository forces the first call to fetch from the share.
        if (Directory.Exists(repository))
            Directory.Delete(repository, true);
        Map("cloud.txt", "CLOUD", FolderPathTypeEnum.Document);
        IAnyAdapter adapter = _adapter;

        Assert.True(adapter.GetFileStorageData("cloud.txt", out string path, out _, out _, "b/"));
        // On the share the file sits under "docs/", but in the repository only under "b/".
        Assert.Equal(Path.GetFullPath(repository + "b/cloud.txt"), path);
        Assert.Equal("from the share", File.ReadAllText(path));

        // The second call still reads the old text, so an existing local copy is expected to be
        // reused, not downloaded again.
        File.WriteAllText(share + "docs/cloud.txt", "changed on the share");
        Assert.True(adapter.GetFileStorageData("cloud.txt", out path, out _, out _, "b/"));
        Assert.Equal("from the share", File.ReadAllText(path));
    }
}
