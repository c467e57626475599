/*
 * Parses an XML request, chooses one blob storage operation by which operation element appears
 * anywhere in it, reads that operation's values from Input elements, and hands them to the static
 * AzureStorageMethods helpers, returning their status text. The caller passes both a connection
 * string and the separate account name, key and suffix. Container create and delete use only the
 * connection string; every other operation uses only the separate values. Nothing is kept between
 * calls, and a payload matching no operation throws, which the step reports as failure.
 */
using System;
using System.IO;
using System.Xml;
using log4net;

namespace com.torrimex.microsoftazurestorage
{
    class Operation
    {
        /// <summary>
        /// Dispatches on the first operation element found; only one operation runs per payload,
        /// checked in the order listed below.
        /// </summary>
        public static string GetOperation(byte[] payload, string storageConnectionString, string AzureEndpointSuffix, string AzureAccountName, string AzureAccountKey)
        {
            XmlDocument doc = new XmlDocument();
            // Starts empty so that GetBlobsList and DownloadBlobs can append their results to it.
            String returnvalue = "";
            string containername = "";
            string localpath = "";
            string localfilename = "";
            string blobname = "";
            string blobstoragefolder = "";
            string localfolder = "";
            string BlobName = "";
            
            // The stream is disposed as soon as Load returns; only the parsed tree in doc is used
            // afterwards.
            using (var mem = new MemoryStream(payload))
            {
                // The payload bytes are parsed as XML using the encoding the document itself
                // declares or marks, independently of how it is logged.
                doc.Load(mem);
            }
            XmlElement root = doc.DocumentElement;

            // The "//" path searches the whole document, so an operation element may sit at any
            // depth. When several are present, the if chain below picks one: a payload holding
            // both DeleteContainer and UploadFromFile runs only the upload.
            XmlNode CreateCloudBlobContainer = root.SelectSingleNode("//CreateCloudBlobContainer");
            XmlNode UploadFromFile = root.SelectSingleNode("//UploadFromFile");
            XmlNode DownloadToFile = root.SelectSingleNode("//DownloadToFile");
            XmlNode GetBlobsList = root.SelectSingleNode("//GetBlobsList");
            XmlNode DownloadBlobs = root.SelectSingleNode("//DownloadBlobs");
            XmlNode DeleteContainer = root.SelectSingleNode("//DeleteContainer");
            XmlNode DeleteBlobInContainer = root.SelectSingleNode("//DeleteBlobInContainer");
            // Parameters are read by position from the children of the first Input element, so
            // element order in the request matters and element names are ignored.
            XmlNodeList nodes = doc.GetElementsByTagName("Input");

            if (CreateCloudBlobContainer != null)
            {
                // A payload without an Input element, or with fewer children than an operation
                // needs, throws here and the step reports failure.
                containername = nodes[0].ChildNodes.Item(0).InnerText.Trim();
                // Create and delete of containers are the only branches that use the connection
                // string instead of the separate account values.
                returnvalue = AzureStorageMethods.CreateCloudBlobContainer(storageConnectionString, containername);
            }
            else
            {
                if (UploadFromFile != null)
                {
                    // Values are trimmed, so surrounding whitespace in an element is dropped. An
                    // XML comment inside Input still counts as a child node and shifts every later
                    // position.
                    containername = nodes[0].ChildNodes.Item(0).InnerText.Trim();                    
                    // Upload expects, in order: container, local folder, local file name, blob
                    // name. The blob name is independent of the local file name, so a file can be
                    // stored under a different name.
                    localpath = nodes[0].ChildNodes.Item(1).InnerText.Trim();
                    localfilename = nodes[0].ChildNodes.Item(2).InnerText.Trim();
                    blobname = nodes[0].ChildNodes.Item(3).InnerText.Trim();
                    returnvalue = AzureStorageMethods.UploadFromFile(AzureEndpointSuffix, AzureAccountName, AzureAccountKey, containername, localpath, localfilename, blobname);
                }
                else
                {
                   
                    if (DownloadToFile != null)
                    {
                        containername = nodes[0].ChildNodes.Item(0).InnerText.Trim();
                        BlobName = nodes[0].ChildNodes.Item(1).InnerText.Trim();
                        localfolder = nodes[0].ChildNodes.Item(2).InnerText.Trim();
                        // The third value is passed as the full destination file path, not a
                        // folder.
                        returnvalue = AzureStorageMethods.DownloadToFile(AzureEndpointSuffix, AzureAccountName, AzureAccountKey, containername, BlobName, localfolder);
                    }
                    else {
                        if (GetBlobsList != null)
                        {
                            // Only GetBlobsList processes every Input element, concatenating one
                            // listing per container and folder pair.
                            for (int i = 0; i <= nodes.Count - 1; i++)
                            {
                                containername = nodes[i].ChildNodes.Item(0).InnerText.Trim();
                                blobstoragefolder = nodes[i].ChildNodes.Item(1).InnerText.Trim();
                                returnvalue = returnvalue + AzureStorageMethods.GetBlobsList(AzureEndpointSuffix, AzureAccountName, AzureAccountKey, containername, blobstoragefolder);
                                
                            }
                        }
                        else {
                            if (DownloadBlobs != null)
                            {
                                containername = nodes[0].ChildNodes.Item(0).InnerText.Trim();
                                blobstoragefolder = nodes[0].ChildNodes.Item(1).InnerText.Trim();
                                localfolder = nodes[0].ChildNodes.Item(2).InnerText.Trim();
                                // Because returnvalue is still empty here, appending is the same
                                // as assigning. Only the first Input element is read.
                                returnvalue = returnvalue + AzureStorageMethods.DownloadBlobs(AzureEndpointSuffix, AzureAccountName, AzureAccountKey, containername, blobstoragefolder, localfolder);

                            }
                            else {
                                if (DeleteContainer != null)
                                {
                                    containername = nodes[0].ChildNodes.Item(0).InnerText.Trim();                                    
                                    returnvalue = AzureStorageMethods.DeleteContainer(storageConnectionString, containername);
                                }
                                else
                                {
                                    if (DeleteBlobInContainer != null)
                                    {
                                        containername = nodes[0].ChildNodes.Item(0).InnerText.Trim();
                                        blobname = nodes[0].ChildNodes.Item(1).InnerText.Trim();
                                        returnvalue = AzureStorageMethods.DeleteBlobInContainer (AzureEndpointSuffix, AzureAccountName, AzureAccountKey, containername, blobname);                                        
                                    }
                                    else
                                    {
                                        // This message reaches the server as the SDKException
                                        // text.
                                        throw new Exception("No known operation in the payload");
                                    }
                                }
                            }
                        }
                    }
                    
                }
            }
         // The helper's status text is what the step encodes as UTF-8 into its output blob.
         return returnvalue;
        }
        
    }
}
