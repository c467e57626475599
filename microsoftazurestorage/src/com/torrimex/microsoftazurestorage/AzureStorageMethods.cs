using System;
using System.IO;
using Microsoft.Azure;
using Microsoft.Azure.Storage.Auth;
using Microsoft.Azure.Storage.Blob;
using Microsoft.Azure.Storage;
using System.Reflection;
using log4net;

namespace com.torrimex.microsoftazurestorage
{
    /// <summary>
    /// The class has no access modifier, so it is internal to its assembly.
    /// </summary>
    class AzureStorageMethods
    {
        private static ILog logazurestorage = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public static string CreateCloudBlobContainer(string storageConnectionString, string containername)
        {
            logazurestorage.Info("Container name " + containername);
            
            CloudStorageAccount storageAccount;
            CloudStorageAccount.TryParse(storageConnectionString, out storageAccount);
            
            var blobClient = storageAccount.CreateCloudBlobClient();
            
            var container = blobClient.GetContainerReference(containername);

            // Create, unlike CreateIfNotExists, throws a StorageException when the container
            // already exists, so creating the same container twice surfaces as an error.
            container.Create();

            logazurestorage.Info("Container " + containername + " successfully created ");
            return "Container " + containername + " successfully created ";
        }
        public static string UploadFromFile(string AzureEndpointSuffix, string AzureAccountName, string AzureAccountKey, string containername, string localPath, string localFileName, string blobname)
        {
            logazurestorage.Info("Container name " + containername + " localpath : " + localPath + " localfilename : " + localFileName);
                     
            CloudBlobContainer container = new CloudBlobContainer(
                new Uri("https://" + AzureAccountName + ".blob." + AzureEndpointSuffix + "/" + containername),
                new StorageCredentials(AzureAccountName, AzureAccountKey));
            
            // If localFileName is an absolute path, Path.Combine ignores localPath and returns
            // localFileName alone.
            string fullyQualifiedFileName = Path.Combine(localPath, localFileName);
            
            // The blob name is chosen separately from the local file name, and an existing blob
            // with that name is overwritten by the upload.
            CloudBlockBlob blockBlob = container.GetBlockBlobReference(blobname);
            
            blockBlob.UploadFromFile(fullyQualifiedFileName);
            logazurestorage.Info(localFileName + " successfully uploaded");
            return localFileName + " successfully uploaded";
        }
       
        public static string DownloadToFile(string AzureEndpointSuffix, string AzureAccountName, string AzureAccountKey, string containername, string BlobName, string destinationFile)
        {
            logazurestorage.Info("Container name " + containername + " blobname : " + BlobName + " destinationFile : " + destinationFile);
            logazurestorage.Info("https://" + AzureAccountName + ".blob." + AzureEndpointSuffix + "/" + containername + "/" + BlobName);
            

            CloudBlobContainer container = new CloudBlobContainer(
                    new Uri("https://" + AzureAccountName + ".blob." + AzureEndpointSuffix + "/" + containername),
                    new StorageCredentials(AzureAccountName, AzureAccountKey));
            
            CloudBlockBlob azureBlockBlob = container.GetBlockBlobReference(BlobName);

            // FileMode.Create replaces any existing local file at destinationFile.
            azureBlockBlob.DownloadToFile(destinationFile, FileMode.Create);
            logazurestorage.Info(BlobName + " successfully downloaded to " + destinationFile);
            return BlobName + " successfully downloaded to " + destinationFile;
        }

        public static string GetBlobsList(string AzureEndpointSuffix, string AzureAccountName, string AzureAccountKey, string containername, string folder)
        {
            string blobslist = "";

            logazurestorage.Info("https://" + AzureAccountName + ".blob." + AzureEndpointSuffix + "/" + containername);
            CloudBlobContainer container = new CloudBlobContainer(
                new Uri("https://" + AzureAccountName + ".blob." + AzureEndpointSuffix + "/" + containername),
                new StorageCredentials(AzureAccountName, AzureAccountKey));

            // The folder acts as a name prefix, and ListBlobs with its default hierarchical
            // listing returns only the blobs and subfolder prefixes directly under it.
            CloudBlobDirectory blobDirectory = container.GetDirectoryReference(folder);

            var blobs = blobDirectory.ListBlobs();
            foreach (IListBlobItem item in blobs)
            {
                // Rebuilding the item from its URI gives Name as the path relative to the
                // container, e.g. "reports/a.csv"; a subfolder item yields a name ending in "/".
                CloudBlockBlob cblob = new CloudBlockBlob(item.Uri, container.ServiceClient);

                // Each name is followed by a newline, so an empty folder returns "".
                blobslist = blobslist + cblob.Name + "\n";
                
            }
            logazurestorage.Info(blobslist);
            return blobslist;
        }
        
        public static string DownloadBlobs(string AzureEndpointSuffix, string AzureAccountName, string AzureAccountKey, string containername, string azurefoldername, string localfoldername)
        {
            string destinationfile = "";
            string fileName = "";
            string fileslist = "";

            logazurestorage.Info("Container name " + containername + " azurefoldername : " + azurefoldername + " localfoldername : " + localfoldername);
            CloudBlobContainer container = new CloudBlobContainer(
                new Uri("https://" + AzureAccountName + ".blob." + AzureEndpointSuffix + "/" + containername),
                new StorageCredentials(AzureAccountName, AzureAccountKey));
            CloudBlobDirectory blobDirectory = container.GetDirectoryReference(azurefoldername);

            var blobs = blobDirectory.ListBlobs();
            foreach (IListBlobItem item in blobs)
            {
                CloudBlockBlob cblob = new CloudBlockBlob(item.Uri, container.ServiceClient);
               
                // The text after the last '/' becomes the local name: "reports/a.csv" gives
                // "a.csv", while a subfolder entry such as "reports/sub/" gives "", which the
                // check below skips.
                fileName = cblob.Name.Substring(cblob.Name.LastIndexOf('/') + 1);
                // Blob names can contain characters Windows forbids in file names, such as ':' or
                // '?', so those blobs are logged and left out of both the download and the
                // returned list.
                if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    logazurestorage.Warn("Blob " + cblob.Name + " skipped: name is not a valid local file name");
                    continue;
                }
                if (fileName != "")
                {
                    // The file goes inside the local folder, whether or not it ends with a separator.
                    destinationfile = Path.Combine(localfoldername, fileName + ".downloaded");
                    
                    // The returned list reports the local names with the ".downloaded" suffix, not
                    // the blob names.
                    fileslist = fileslist + fileName + ".downloaded" + "\n";

                    CloudBlockBlob azureBlockBlob = container.GetBlockBlobReference(cblob.Name);

                    // Existing files with the same local name are overwritten.
                    azureBlockBlob.DownloadToFile(destinationfile, FileMode.Create);
                }
            }
            logazurestorage.Info(fileslist);
            return fileslist;
        }

        public static string DeleteContainer(string storageConnectionString, string containername)
        {
            logazurestorage.Info("Container name " + containername);

            CloudStorageAccount storageAccount;
            CloudStorageAccount.TryParse(storageConnectionString, out storageAccount);
            
            var blobClient = storageAccount.CreateCloudBlobClient();

            var container = blobClient.GetContainerReference(containername);

            // DeleteIfExists raises no error when the container is missing, so the success message
            // is returned in that case too.
            container.DeleteIfExists();
            logazurestorage.Info("Container " + containername + " deleted successfully");
            return "Container " + containername + " deleted successfully";
        }
        public static string DeleteBlobInContainer(string AzureEndpointSuffix, string AzureAccountName, string AzureAccountKey, string containername, string blobname)
        {
            logazurestorage.Info("Container name " + containername + " blobname : " + blobname);

            CloudBlobContainer container = new CloudBlobContainer(
                new Uri("https://" + AzureAccountName + ".blob." + AzureEndpointSuffix + "/" + containername),
                new StorageCredentials(AzureAccountName, AzureAccountKey));
            
            CloudBlockBlob cblob = container.GetBlockBlobReference(blobname);
            
            // Delete, unlike the DeleteIfExists used for containers, throws when the blob does not
            // exist.
            cblob.Delete();
            logazurestorage.Info(blobname + " deleted successfully");
            return blobname + " deleted successfully";
        }
    }
}
