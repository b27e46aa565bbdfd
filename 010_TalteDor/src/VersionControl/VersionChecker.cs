namespace VersionControl
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using PM3;

    /// <summary>
    /// This reads the published deployment manifest once, at construction, and offers the newer
    /// installer. It also sends error reports and feedback as form posts.
    /// </summary>
    internal class VersionChecker
    {
        /// <summary>
        /// This is set only by bXmlVersionUpdate, so posts made before that call carry no version
        /// after the comma.
        /// </summary>
        private static string m_CurrentVersion = "";
        /// <summary>
        /// This is static, so it is shared by all instances and set by whichever constructor ran
        /// last. PostFeedback returns at once while it is false; PostError does not check it.
        /// </summary>
        public static bool bInternetConnection = false;

        // flag to flag application is exiting because a new version has been detected
        public bool bExitForNewVersion = false;

        // new hex file version
        public string sNewHexFile = "";

        public int iPercentDownloadComplete = 0;

        // hex file size and CRC for new version
        public string sNewVersionHEXFileSize = "";
        public string sNewVersionHEXFileCRC = "";

        private XmlDocument document;

        public VersionChecker()
        {
            // networking issue: 
            // System.Net.WebException - StatusCode.NameResolutionFailure 
            // System.Xml.XmlException baseurl characters 0x01
            try
            {
                // The document is created before the download. After any failure it is therefore
                // empty but non-null, and bXmlVersionUpdate finds no nodes and returns false.
                document = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                // Ignore skips any DOCTYPE instead of throwing, which the default Prohibit setting
                // would do.
                settings.DtdProcessing = DtdProcessing.Ignore;
                using (XmlReader reader = XmlReader.Create("http://updates.example/download/TalteDor1/TalteDor.application", settings))
                {
                    document.Load(reader);
                }

                bInternetConnection = true;
            }
            catch (WebException)
            {
                bInternetConnection = false;
            }
            catch (XmlException)
            {
                bInternetConnection = false;
            }
            catch (Exception)
            {
                bInternetConnection = false;
            }
        }


        /// <summary>
        /// checks the current version against the version held in the published xml deployment manifest
        /// and offers to download the newer installer if one is available.
        /// </summary>
        public bool bXmlVersionUpdate(string sCurrentAppName, string sCurrentVersion, bool bRunningApp, bool bDownloadHexFile)
        {
            string sXmlVersion = "";

            string[] currentVersionParts = null;
            string[] xmlVersionParts = null;

            // compare the current version with the latest version 
            m_CurrentVersion = sCurrentVersion;

            // find the assembly nodes in the xml document
            XmlNodeList nodes = document.GetElementsByTagName("asmv1:assembly");

            // GetElementsByTagName matches the qualified name, so only elements written with the
            // asmv1 prefix are found.
            for (int node_i = 0; node_i < nodes.Count; node_i++)
            {
                XmlNodeList childNodes = nodes[node_i].ChildNodes;

                bool bThisNodeVersionNewerThanApp = false;
                bool bHandleThisNode = false;

                for (int node_j = 0; node_j < childNodes.Count; node_j++)
                {
                    if (childNodes[node_j].Name == "assemblyIdentity")
                    {
                        XmlAttributeCollection attributes = childNodes[node_j].Attributes;
                        foreach (XmlAttribute attributei in attributes)
                        {
                            if (attributei.Name == "name")
                            {
                                // The name attribute must come before version in the attribute
                                // list. A version is read only while the last name seen matched
                                // sCurrentAppName + ".application".
                                if (attributei.Value == sCurrentAppName + ".application")
                                {
                                    bHandleThisNode = true;
                                }
                                else
                                {
                                    bHandleThisNode = false;
                                }

                            }
                            else if (attributei.Name == "version")
                            {

                                if (bHandleThisNode)
                                {
                                    sXmlVersion = attributei.Value;

                                    // break it apart and evaluate if the string is newer than ours
                                    currentVersionParts = sCurrentVersion.Split(".".ToCharArray());
                                    xmlVersionParts = sXmlVersion.Split(".".ToCharArray());

                                    if (currentVersionParts.Length == xmlVersionParts.Length)
                                    {
                                        for (int i = 0; i < currentVersionParts.Length; i++)
                                        {
                                            try
                                            {
                                                if (int.Parse(currentVersionParts[i]) < int.Parse(xmlVersionParts[i]))
                                                {
                                                    bThisNodeVersionNewerThanApp = true; // new version is available
                                                }
                                                else if (int.Parse(currentVersionParts[i]) > int.Parse(xmlVersionParts[i]))
                                                {// our local version is newer than the published one
                                                    break;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // A non-numeric part cancels the result for this
                                                // node.
                                                bThisNodeVersionNewerThanApp = false;
                                                break;
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }

                }
                if
                    (bThisNodeVersionNewerThanApp)
                {
                    try
                    {
                        string sMessage = sCurrentAppName;
                        // The user is asked once per matching assembly node. Cancel moves on to
                        // the next node, and the method finally returns false.
                        if (MessageBox.Show("Version " +
                            sCurrentVersion + " of " +
                            sMessage + " is out of date. " +
                            "\nThe latest version is " +
                            sXmlVersion + "." +
                            "\nClick OK to download, Cancel to continue.",
                           "New Software Available for " + sMessage,
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Exclamation,
                            MessageBoxDefaultButton.Button1) == DialogResult.OK)
                        {

                            string sLink = "http://updates.example/download/TalteDor1/Application Files/" + sCurrentAppName + "_" +
                                xmlVersionParts[0].ToString() + "_" + xmlVersionParts[1].ToString() + "_" + xmlVersionParts[2].ToString() + "_" +
                                xmlVersionParts[3].ToString() + "/" + sCurrentAppName + "_v" +
                                xmlVersionParts[0].ToString() + "." + xmlVersionParts[1].ToString() + "." +
                                xmlVersionParts[2].ToString() + "." + xmlVersionParts[3].ToString() + ".msi";

                            // test if the link actually worked by doing a request to it first.
                            WebRequest request = WebRequest.Create(sLink);
                            // GetResponse throws WebException for error status codes. The catch
                            // swallows that and the loop moves on, so the else branch sees only
                            // responses that arrived with some other description.
                            System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
                            if (response.StatusDescription == "OK") // if there's a page at the url
                            {
                                // This opens the installer URL with the shell's default handler.
                                // The caller learns of it through both the return value and
                                // bExitForNewVersion.
                                Process.Start(sLink);
                                bExitForNewVersion = true;
                                return true;
                            }
                            else
                            {
                                MessageBox.Show(response.StatusDescription, "Download Failure");
                                
                            }
                        }
                    }
                    catch (IOException)
                    {
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return false;

        }
        
        // static method to send the error message if the customer wishes to post it
        public static bool PostError(Exception e)
        {
            string sURL = "http://feedback.example/gdform.php";

            // Create the web request
            WebRequest request = WebRequest.Create(sURL);

            // Set type to POST
            request.Method = "post";

            // The body starts with the program name and stored version. Message, stack trace and
            // inner exception are appended only when present, followed by system details.
            string sLen = "FatalError=TalteDor," + m_CurrentVersion;

            if (e.Message != null) { sLen = sLen + "&ErrorMessage=" + e.Message; }
            if (e.StackTrace != null) { sLen = sLen + "&StackTrace=" + e.StackTrace; }
            if (e.InnerException != null) { sLen = sLen + "&InnerException=" + e.InnerException.ToString(); }

            // append a bunch of other potentially useful info
            PocketMaxRegistryHandler prg = PocketMaxRegistryHandler.Instance;
            sLen = sLen + "\r\n" + prg.SystemInformation;
            sLen += prg.DotNetVersions;
            sLen += prg.PocketMaxSpecifics;


            // ASCII encoding yields exactly one byte per character, with non-ASCII characters
            // becoming '?'. That makes sLen.Length the byte count sent as ContentLength.
            byte[] bytes = new byte[sLen.Length];
            System.Text.Encoding.ASCII.GetBytes(sLen.ToCharArray(), 0, sLen.Length, bytes, 0);
            request.ContentLength = sLen.Length;

            bool bReturnValue = false;

            try
            {
                // Set the content type of the data being posted.
                request.ContentType = "application/x-www-form-urlencoded";

                // Get the request stream.
                Stream dataStream = request.GetRequestStream();

                // Write the data to the request stream.
                dataStream.Write(bytes, 0, bytes.Length);

                // Close the Stream object.
                dataStream.Close();

                // check the response to ensure the post worked
                System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
                // Only a response described as "OK" counts as delivered. Any exception, including
                // an error status, yields false.
                if (response.StatusDescription == "OK") // if there's a page at the url
                {
                    bReturnValue = true;
                }
                response.Close();
            }
            catch (Exception)
            {
            }

            return bReturnValue;
        }

        public static void PostFeedback(string sMessagePart1, string sMessagePart2, string sMessagePart3, bool bMessagebox)
        {
            // bail out if we have no internet connection
            if (!bInternetConnection) { return; }

            string sURL = "http://feedback.example/gdform.php";

            // Create the web request
            WebRequest request = WebRequest.Create(sURL);

            // Set type to POST
            request.Method = "post";

            string sLen = "Feedback=TalteDor," + m_CurrentVersion +
                "\r\n------------------------------------------\r\n\r\n" +
                sMessagePart1 + "\r\n" + sMessagePart2 + "\r\n" + sMessagePart3 + "\r\n";

            sLen += "------------------------------------------\r\n";

            // append a bunch of other potentially useful info
            PocketMaxRegistryHandler prg = PocketMaxRegistryHandler.Instance;
            sLen = sLen + "\r\n" + prg.SystemInformation;
            sLen += prg.DotNetVersions;
            sLen += prg.PocketMaxSpecifics;

            byte[] bytes = new byte[sLen.Length];
            System.Text.Encoding.ASCII.GetBytes(sLen.ToCharArray(), 0, sLen.Length, bytes, 0);
            request.ContentLength = sLen.Length;

            try
            {
                // Set the content type of the data being posted.
                request.ContentType = "application/x-www-form-urlencoded";

                // Get the request stream.
                Stream dataStream = request.GetRequestStream();

                // Write the data to the request stream.
                dataStream.Write(bytes, 0, bytes.Length);

                // Close the Stream object.
                dataStream.Close();

                // check the response to ensure the feedback worked
                System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
                // Without bMessagebox the outcome is silent, and failures are always silent
                // because the catch is empty.
                if (bMessagebox)
                {
                    if (response.StatusDescription == "OK") // if there's a page at the url
                    {
                        MessageBox.Show("Thank you for your feedback!");

                    }
                    else
                    {
                        MessageBox.Show(response.StatusDescription);
                    }
                }
                response.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
