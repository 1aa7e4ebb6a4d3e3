// Does the archive host's part for AnyAdapter: reads the storage configuration and the file maps,
// hands them to the adapter and asks it where each file is stored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Fenlalio.Archive.Entities.Base;
using IAdapter;
using IAdapter.Configurations;

public static class Program
{
    public static void Main(string[] args)
    {
        // The concrete adapter is used through both of its interfaces: the contract overload gives
        // the stored path, and the IAnyAdapter overload also gives the alias and folder type.
        IAnyAdapter anyAdapter = new AnyAdapter.AnyAdapter();
        // args[0] and args[1] must both be given, or indexing throws before any lookup; the
        // configuration must be set before GetFileStorageData is asked anything.
        anyAdapter.ResourcesManagementConf = (StorageResourcesManagement)Read(typeof(StorageResourcesManagement), args[0]);
        // The maps go into the static Repository, which every adapter instance shares, rather than
        // into the adapter itself.
        foreach (ArchiveFileResourceMap map in (List<ArchiveFileResourceMap>)Read(typeof(List<ArchiveFileResourceMap>), args[1]))
            ArchiveFileResourceMapGenerated.Repository.Add(map);

        IAdapterInterface adapter = (IAdapterInterface)anyAdapter;
        // Every argument from index 2 on is a file id, so with only two arguments nothing is
        // printed.
        for (int i = 2; i < args.Length; i++)
        {
            // A false return means the id has no map, so the second query is skipped.
            if (!adapter.GetFileStorageData(args[i], out string storedPath))
            {
                Console.WriteLine(args[i] + ": no map");
                continue;
            }
            // The return value is ignored here; only the three out values are printed.
            anyAdapter.GetFileStorageData(args[i], out string filePath, out string alias, out FolderPathTypeEnum? type);
            Console.WriteLine(args[i] + ": stored " + storedPath + ", alias " + alias + ", " + type + ", usable " + filePath);
        }
    }

    /// <summary>
    /// Deserializes the whole file as the given type; the using block closes the stream even when
    /// the XML does not fit and Deserialize throws.
    /// </summary>
    private static object Read(Type type, string file)
    {
        using (FileStream stream = File.OpenRead(file))
        {
            return new XmlSerializer(type).Deserialize(stream);
        }
    }
}
