// Stand-in for the archive's entities (Fenlalio.Archive.Entities.Base), whose real repository
// reads a database that cannot be had here: the file maps are kept in memory.
using System.Collections.Generic;

namespace Fenlalio.Archive.Entities.Base
{
    public enum FolderPathTypeEnum
    {
        Document,
        Image
    }

    public class ArchiveFileResourceMap
    {
        public string FileId { get; set; }
        public string Alias { get; set; }
        public FolderPathTypeEnum FolderPath { get; set; }
    }

    public class ArchiveFileResourceMapGenerated
    {
        public static readonly ArchiveFileResourceMapGenerated Repository = new ArchiveFileResourceMapGenerated();

        private readonly List<ArchiveFileResourceMap> _maps = new List<ArchiveFileResourceMap>();

        public void Add(ArchiveFileResourceMap map)
        {
            _maps.Add(map);
        }

        public ArchiveFileResourceMap GetFileResouceMapByTypeAndFileId(string file)
        {
            return _maps.Find(m => m.FileId == file);
        }
    }
}
