// Stand-in for the archive's Azure file share helper, as Azure cannot be had here: the share is
// the local folder named by the app setting AzureFileShare.
using System.Configuration;
using System.IO;

namespace AlneDex.Archive.Azure.Storage
{
    public static class AzureStorageFileShareHelper
    {
        public static void DownloadFile(string file, string folder, FileInfo localFile, bool overwrite)
        {
            localFile.Directory.Create();
            File.Copy(ConfigurationManager.AppSettings["AzureFileShare"] + folder + file, localFile.FullName, overwrite);
        }
    }
}
