/*
 * Uploads a local text document to Google Drive, replaces an earlier upload, reads back its stored
 * metadata, and lists or downloads such documents, reporting each step to a parent process. State
 * lives in static properties: the constructor sets four of them, the caller sets the rest, and
 * then calls one static operation. Each Drive operation obtains an OAuth credential, builds its
 * own DriveService and runs Drive v3 requests. Most of them report through WriteToPipe as typed
 * lines (<INFO>, <RESULT>, <ERROR>) and close with the end marker. Uploaded documents carry the
 * custom properties FileTBS, CloudID, LastUpload and Rechner, and the list and search queries
 * filter on FileTBS and Rechner.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using NLog;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Util.Store;
using Google.Apis.Drive.v3;
using Google.Apis.Drive.v3.Data;
using Google.Apis.Upload;
using Google.Apis.Services;
using File = Google.Apis.Drive.v3.Data.File;

namespace PushGdrive
{
    public class GDrive
    {
        /// <summary>
        /// Each catch block below logs the full exception here and also sends it through the pipe.
        /// </summary>
        static Logger _log = LogManager.GetCurrentClassLogger();

        // _pipeClient und _sw sind für die Kommunikation mit der WinTBP-Anwendung notwendig
        static PipeStream _pipeClient;
        /// <summary>
        /// Both are created on the first framed write and then kept for the rest of the process;
        /// nothing in this class closes or resets them.
        /// </summary>
        static StreamWriter _sw;

        static string ApplicationName = "PushGdrive";
        /// <summary>
        /// Every authorization below requests this full Drive scope, and the token stored under the
        /// key "user" is granted for it.
        /// </summary>
        static string[] Scopes = { DriveService.Scope.Drive };
        // The setting BaseUri in the helper's config file; empty keeps the library's default.
        static string BaseUri = String.IsNullOrEmpty(ConfigurationManager.AppSettings["BaseUri"]) ? null : ConfigurationManager.AppSettings["BaseUri"];


        /// <summary>
        /// Only CheckLibrary calls this.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        static extern IntPtr LoadLibrary(string lpFileName);


        /// <summary>
        /// Because these are static, every method reads whatever was set last, whether by a
        /// constructor call or directly; creating a second GDrive overwrites the first one's
        /// values.
        /// </summary>
        public static string AnwendungsId { get; set; }
        public static string AnwendungsKw { get; set; }
        /// <summary>
        /// Written into the LastUpload property with the invariant culture, so the text is the same
        /// on every machine, with the month before the day.
        /// </summary>
        public static DateTime ChangeTime { get; set; }
        /// <summary>
        /// The string form of the anonymous pipe handle passed by the parent process; null or empty
        /// means messages go only to the console.
        /// </summary>
        public static string ClientHandle { get; set; }
        public static string CloudID { get; set; }
        public static string Computername { get; set; }
        /// <summary>
        /// The Drive id of an earlier upload; when it is empty or cannot be fetched,
        /// AktualisiereOderSpeicherDatei creates a new file instead.
        /// </summary>
        public static string DateiID { get; set; }
        public static string DateiName { get; set; }
        /// <summary>
        /// Local target path for LadeDateiVonID.
        /// </summary>
        public static string DownloadPfad { get; set; }


        /// <summary>
        /// Sets only name, client id, client secret and pipe handle; DateiID, CloudID, ChangeTime,
        /// Computername and DownloadPfad must be set on the static properties before the matching
        /// call.
        /// </summary>
        public GDrive(string dateiName, string anwendungsId, string anwendungsKw, string clientHandle)
        {
            DateiName = dateiName;
            AnwendungsId = anwendungsId;
            AnwendungsKw = anwendungsKw;
            ClientHandle = clientHandle;
        }

        /// <summary>
        /// Picks between creating a new Drive file and replacing the content of the file DateiID
        /// names. IsValidFileID runs its own authorization and fetch, so an unknown id, a network
        /// error or a failed login all lead to SpeicherDatei.
        /// </summary>
        public static void AktualisiereOderSpeicherDatei()
        {
            if (String.IsNullOrEmpty(DateiID) || (!IsValidFileID(DateiID)))
                SpeicherDatei();
            else
            {
                try
                {
                    _log.Trace("Begin AktualisiereOderSpeicherDatei -GDrive start credential");
                    // Blocking on Result wraps any failure in an AggregateException, so a failed
                    // login lands in the general catch, not the GoogleApiException one. The null
                    // data store lets the library use its default token store.
                    var credential = GoogleWebAuthorizationBroker.AuthorizeAsync(new ClientSecrets
                    {
                        ClientId = AnwendungsId,
                        ClientSecret = AnwendungsKw
                    },
                    Scopes,
                    "user", System.Threading.CancellationToken.None, null).Result;

                    var service = new DriveService(new BaseClientService.Initializer()
                    {
                        HttpClientInitializer = credential,
                        ApplicationName = ApplicationName,
                        BaseUri = BaseUri,
                    });

                    File fileMetaData = new File();
                    // Strips only the directory: a DateiName of C:\texte\brief.txt gives the Drive
                    // name brief.txt.
                    fileMetaData.Name = Path.GetFileNameWithoutExtension(DateiName) + Path.GetExtension(DateiName);
                    fileMetaData.OriginalFilename = DateiName;
                    fileMetaData.Description = "Textbausteine-Plus Dokument vom " + DateTime.Now + " (" + Environment.MachineName + ")";
                    fileMetaData.MimeType = "text/plain";
                    // Unlike SpeicherDatei, this set has no DateiID key.
                    fileMetaData.Properties = new Dictionary<string, string>() {{ "FileTBS", "True" },
                                                                                { "CloudID", CloudID },
                                                                                { "LastUpload", ChangeTime.ToString(CultureInfo.InvariantCulture) },
                                                                                { "Rechner", Computername}};

                    WriteToPipe("Datei Hash: " + CloudID, "<INFO>");
                    // Sends the count, name, id and properties of each Drive file with the same
                    // name and computer as <INFO> lines before the update runs.
                    GetUpdateFiles(service);
                    var fileRequest = service.Files.Get(DateiID);
                    fileRequest.Fields = "id, name, parents, description, properties";
                    var myFile = fileRequest.Execute();
                    if (myFile == null)
                    {
                        _log.Error("Datei ID nicht gefunden: " + DateiID);
                        WriteToPipe("Datei ID nicht gefunden: " + DateiID, "<ERROR>");

                        return;
                    }

                     // The whole local file is read into memory; a missing file throws and is
                     // reported by the general catch.
                     var byteArray = System.IO.File.ReadAllBytes(DateiName);
                     var stream = new System.IO.MemoryStream(byteArray);
                     var propertiesRequest = service.Files.Get(DateiID);
                     propertiesRequest.Fields =  "properties";
                     var file = propertiesRequest.Execute();
                     file.Properties["LastUpload"] = ChangeTime.ToString(CultureInfo.InvariantCulture);

                     // Sends fileMetaData together with the new content, so the update overwrites
                     // name, description and the listed properties on DateiID.
                     var request = service.Files.Update(fileMetaData, DateiID, stream,"text/plain");
                        WriteToPipe("Beginn hochladen (update): " + DateTime.Now, "<INFO>");
                    // Upload() reports failure through its returned progress rather than by
                    // throwing; it is thrown here so no <RESULT> with the old ID follows.
                    var progress = request.Upload();
                    if (progress.Exception != null) throw progress.Exception;
                        WriteToPipe("Ende hochladen: " + DateTime.Now, "<INFO>");
                        WriteToPipe("LastUpload: " + ChangeTime, "<INFO>");

                        // The id stays unchanged on an update, so the caller receives the same
                        // DateiID back as its result.
                        WriteToPipe(DateiID, "<RESULT>");

                        WriteToPipe("", "<ENDE>");
                }
                catch (Google.GoogleApiException gex)
                {
                    _log.Error("Google Fehler in GDrive: " + gex);
                    WriteToPipe("Google Fehler in GDrive: " + gex, "<ERROR>");
                    // WriteToPipe("<ENDE>", "") and WriteToPipe("", "<ENDE>") both produce the
                    // single line <ENDE>, because type and message are joined.
                    WriteToPipe("<ENDE>", "");
                }
                catch (Exception ex)
                {
                    _log.Error("Fehler in GDrive: " + ex);
                    WriteToPipe("Fehler in GDrive: " + ex, "<ERROR>");
                    WriteToPipe("<ENDE>", "");
                }
            }
        }

        /// <summary>
        /// Reads back the LastUpload and Rechner properties of one Drive file. On success the
        /// caller receives two &lt;RESULT&gt; lines and the LastUpload text; on any failure it
        /// receives &lt;ERROR&gt;, &lt;ENDE&gt; and null.
        /// </summary>
        public static string GetVersionVonFileId(string fileId)
        {
            try
            {
                WriteToPipe("Start GetVersionVonFileID", "<INFO>");
                var credential = GoogleWebAuthorizationBroker.AuthorizeAsync(new ClientSecrets
                {
                    ClientId = AnwendungsId,
                    ClientSecret = AnwendungsKw
                },
                Scopes,
                "user", System.Threading.CancellationToken.None, null).Result;

                var service = new DriveService(new BaseClientService.Initializer()
                {
                    HttpClientInitializer = credential,
                    ApplicationName = ApplicationName,
                    BaseUri = BaseUri,
                });

                var request = service.Files.Get(fileId);
                request.Fields = "id, name, parents, description, properties";
                var responseBody = request.Execute();
                // If the file has no properties or lacks either key, the indexer throws and the
                // general catch returns null.
                var lastupload = responseBody.Properties["LastUpload"];
                var rechner = "Rechner:" + responseBody.Properties["Rechner"];

                // The parent gets the timestamp first, then the computer name with the prefix
                // Rechner:, for example Rechner:PC01.
                WriteToPipe(lastupload, "<RESULT>");
                WriteToPipe(rechner, "<RESULT>");
                WriteToPipe("Ende GetVersionVonFileID", "<INFO>");
                WriteToPipe("<ENDE>", "");

                return lastupload;
             }
            catch (Google.GoogleApiException gex)
            {
                _log.Error("Google Fehler in GDrive: " + gex);
                WriteToPipe("Google Fehler in GDrive: " + gex, "<ERROR>");
                WriteToPipe("<ENDE>", "");
                return null;
            }
            catch (Exception ex)
            {
                _log.Error("Fehler in GDrive: " + ex);
                WriteToPipe("Fehler in GDrive: " + ex, "<ERROR>");
                WriteToPipe("<ENDE>", "");
                return null;
            }
        }

        /// <summary>
        /// Collects every non-trashed file tagged FileTBS=True, across all result pages, and sends
        /// them as one JSON tree under a root node.
        /// </summary>
        public static List<CloudFileInfo> HoleListTBSFiles()
        {
            try
            {
                WriteToPipe("Start HoleListTBSFiles", "<INFO>");
                var credential = GoogleWebAuthorizationBroker.AuthorizeAsync(new ClientSecrets
                {
                    ClientId = AnwendungsId,
                    ClientSecret = AnwendungsKw
                },
                Scopes,
                "user", System.Threading.CancellationToken.None, null).Result;

                var service = new DriveService(new BaseClientService.Initializer()
                {
                    HttpClientInitializer = credential,
                    ApplicationName = ApplicationName,
                    BaseUri = BaseUri,
                });
                var files = new List<Google.Apis.Drive.v3.Data.File>();
                string pageToken = null;
                do
                {
                    var request = service.Files.List();
                    request.Spaces = "drive";
                    request.Fields = "nextPageToken, files(id, name, parents, description, properties, modifiedTime, createdTime)";
                    // Drive matches custom properties by exact key and value, so only files
                    // uploaded with FileTBS set to True appear.
                    request.Q = "trashed=false and properties has {key='FileTBS' and value='True'}";
                    request.PageToken = pageToken;
                    var result = request.Execute();
                    files.AddRange(result.Files);
                    pageToken = result.NextPageToken;
                } while (pageToken != null);
                // Takes the first parent id that is not itself one of the listed files. If a.txt
                // and b.txt both lie in folder P, the result is P; it stays null when the list is
                // empty.
                var parent = files.SelectMany(s => s.Parents).Except(files.Select(s => s.Id)).FirstOrDefault();
                var root = new CloudFileInfo 
                                {FileName = "root", IsDirectory = true, ID=parent, Files = new List<CloudFileInfo>()};
                foreach (var file in files)
                {
                    root.Files.Add( new CloudFileInfo
                                        {
                                            FileName = file.Name, 
                                            ID = file.Id, 
                                            Description = file.Description,
                                            Properties = file.Properties,
                                            ModifiedTime = file.ModifiedTime,
                                            CreatedTime = file.CreatedTime
                                        } );
                }
                WriteToPipe(root.ToJson(), "<RESULT>");
                WriteToPipe("End HoleListTBSFiles", "<INFO>");
                WriteToPipe("<ENDE>", "");
                // The result reaches the caller only through the pipe JSON; the return value is
                // null on every path.
                return null;
            }
            catch (Google.GoogleApiException gex)
            {
                _log.Error("Google Fehler in GDrive: " + gex);
                WriteToPipe("Google Fehler in GDrive: " + gex, "<ERROR>");
                WriteToPipe("<ENDE>", "");
                return null;
            }
            catch (Exception ex)
            {
                _log.Error("Fehler in GDrive: " + ex);
                WriteToPipe("Fehler in GDrive: " + ex, "<ERROR>");
                WriteToPipe("<ENDE>", "");
                return null;
            }
        }

        /// <summary>
        /// Returns true only when a metadata fetch for fileId succeeds; it writes nothing to the
        /// pipe.
        /// </summary>
        public static bool IsValidFileID(string fileId)
        {
            try
            {
                var credential = GoogleWebAuthorizationBroker.AuthorizeAsync(new ClientSecrets
                {
                    ClientId = AnwendungsId,
                    ClientSecret = AnwendungsKw
                },
                Scopes,
                "user", System.Threading.CancellationToken.None, null).Result;

                var service = new DriveService(new BaseClientService.Initializer()
                {
                    HttpClientInitializer = credential,
                    ApplicationName = ApplicationName,
                    BaseUri = BaseUri,
                });
                string pageToken = null;
                // pageToken is never changed, so the body runs exactly once.
                do
                {
                    var request = service.Files.Get(fileId);
                    request.Fields = "id, name, description";
                    request.Execute();
                } while (pageToken != null);

                return true;
            }
            catch (Google.GoogleApiException)
            {
                // Every failure returns false, so an expired login or a network error looks the
                // same as an unknown id.
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsGDriveAvaible()
        {
        // Reports whether the Drive client assembly is loaded, or can be loaded from the
        // application folder. As a side effect it loads every DLL in that folder that was not
        // already loaded.
        string checkAssembly = "Google.Apis.Drive.v3.dll";

        // get a list of the currently loaded Assemblys
        List<Assembly> loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies().ToList();

        //check if the assembly has already been loaded or not
        if (loadedAssemblies.Any(c => c.GetName().Name + ".dll" == checkAssembly)) return true;

        //get the loadedpaths
        string[] loadedPaths = loadedAssemblies.Select(a => a.Location).ToArray();

        //get all potential Candidates  
        string[] allPotentialCandidates = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll");

        //discover which dlls can be loaded (that aren't already loaded)
        List<string> neededAssemblies = allPotentialCandidates.Where(r => !loadedPaths.Contains(r, StringComparer.InvariantCultureIgnoreCase)).ToList();
        // GetAssemblyName throws for a DLL that is not a managed assembly, and nothing here
        // catches it, so the exception reaches the caller.
        neededAssemblies.ForEach(path => loadedAssemblies.Add(AppDomain.CurrentDomain.Load(AssemblyName.GetAssemblyName(path))));

        // Compares the path suffix case-sensitively: ...\Google.Apis.Drive.v3.dll matches, but a
        // lower-case file name would not.
        return neededAssemblies.Any(c => c.EndsWith(checkAssembly));
        }

        /// <summary>
        /// Downloads the content of fileID to DownloadPfad, replacing any file already there, and
        /// reports &lt;INFO&gt; or &lt;ERROR&gt; followed by &lt;ENDE&gt;.
        /// </summary>
        public static void LadeDateiVonID(string fileID)
        {
            try
            {
                WriteToPipe("Start LadeDateiVonID", "<INFO>");
                var credential = GoogleWebAuthorizationBroker.AuthorizeAsync(new ClientSecrets
                {
                    ClientId = AnwendungsId,
                    ClientSecret = AnwendungsKw
                },
                Scopes,
                "user", System.Threading.CancellationToken.None, null).Result;

                var service = new DriveService(new BaseClientService.Initializer()
                {
                    HttpClientInitializer = credential,
                    ApplicationName = ApplicationName,
                    BaseUri = BaseUri,
                });

                // No Fields are set because only the media content is read.
                var request = service.Files.Get(fileID);
                using (var memoryStream = new System.IO.MemoryStream())
                {

                    // The whole file is buffered in memory before it is written. DownloadPfad must
                    // be set, or WriteAllBytes throws and the catch reports <ERROR>.
                    // Download reports a failure, such as an unknown id, through its progress rather
                    // than by throwing; it is thrown here so the target is not overwritten.
                    var progress = request.DownloadWithStatus(memoryStream);
                    if (progress.Exception != null) throw progress.Exception;
                    var content = memoryStream.ToArray();
                    System.IO.File.WriteAllBytes(DownloadPfad, content);
                }
                WriteToPipe("End LadeDateiVonID", "<INFO>");
                WriteToPipe("<ENDE>", "");
            }
            catch (Google.GoogleApiException gex)
            {
                _log.Error("Google Fehler in GDrive: " + gex);
                WriteToPipe("Google Fehler in GDrive: " + gex, "<ERROR>");
                WriteToPipe("<ENDE>", "");
            }
            catch (Exception ex)
            {
                _log.Error("Fehler in GDrive: " + ex);
                WriteToPipe("Fehler in GDrive: " + ex, "<ERROR>");
                WriteToPipe("<ENDE>", "");
            }
        }

        /// <summary>
        /// Lists every non-trashed folder in the user's Drive and sends each one as an &lt;INFO&gt;
        /// line, then the whole folder tree as JSON. Unlike the other operations it sends no
        /// &lt;RESULT&gt; and no &lt;ENDE&gt;.
        /// </summary>
        public static List<CloudFileInfo> ListAllFiles()
        {
                try
                {
                    var credential = GoogleWebAuthorizationBroker.AuthorizeAsync(new ClientSecrets
                    {
                        ClientId = AnwendungsId,
                        ClientSecret = AnwendungsKw
                    },
                    Scopes,
                    "user", System.Threading.CancellationToken.None, null).Result;

                    var service = new DriveService(new BaseClientService.Initializer()
                    {
                        HttpClientInitializer = credential,
                        ApplicationName = ApplicationName,
                        BaseUri = BaseUri,
                    });
                    var files = new List<Google.Apis.Drive.v3.Data.File>();
                    string pageToken = null;
                    do
                    {
                        var request = service.Files.List();
                        request.Spaces = "drive";
                        request.Fields = "nextPageToken, files(id, name, parents)";
                        request.Q = "trashed=false ";
                        // The folder filter is added to the trashed filter set on the line above.
                        request.Q += "and mimeType = 'application/vnd.google-apps.folder'";
                        request.PageToken = pageToken;
                        var result = request.Execute();
                        // The count is sent once per page, so two pages give two lines.
                        WriteToPipe(String.Format("{0} files found", result.Files.Count), "<INFO>");
                        files.AddRange(result.Files);
                        pageToken = result.NextPageToken;
                    } while (pageToken != null);
                    // Marks where the per-folder lines begin, each written as id;parent;name, for
                    // example f1;p0;Texte, or f1;;Texte when there is no parent.
                    WriteToPipe("Neu", "<INFO>");
                    foreach (var file in files)
                    {
                        // A folder returned without parents, such as one shared with the user,
                        // has no parent to show.
                        WriteToPipe(String.Join(";", file.Id, file.Parents?.FirstOrDefault(),
                                      file.Name), "<INFO>");
                    }
                    // Parents is replaced by an empty list when null here, so folders without
                    // parents do not break the root search.
                    var parent = files.SelectMany(s => s.Parents ?? new List<string>()).Except(files.Select(s => s.Id)).FirstOrDefault();
                    // Files is not set on this root node. PopulateChildrenFromFile adds children
                    // to orgfile.Files, so this only works if CloudFileInfo creates that list
                    // itself.
                    var root = new CloudFileInfo { FileName = "root", IsDirectory = true, ID = parent };
                    // Builds the tree by recursion from the root id downward.
                    PopulateChildrenFromFile(root, files);
                    // The tree is sent as <INFO>, not <RESULT>.
                    WriteToPipe(root.ToJson(), "<INFO>");
                    return null;
                }
                catch (Google.GoogleApiException gex)
                {
                    _log.Error("Google Fehler in GDrive: " + gex);
                    WriteToPipe("Google Fehler in GDrive: " + gex, "<ERROR>");
                    return null;
                }
                catch (Exception ex)
                {
                    _log.Error("Fehler in GDrive: " + ex);
                    WriteToPipe("Fehler in GDrive: " + ex, "<ERROR>");
                    return null;
                }
        }

        /// <summary>
        /// Creates a new Drive file from DateiName, sends its new id as &lt;RESULT&gt;, and always
        /// finishes with &lt;ENDE&gt; when a pipe handle is set.
        /// </summary>
        public static void SpeicherDatei()
        {
            try
            {
                _log.Trace("Begin SpeicherDatei -GDrive start credential");
                var credential = GoogleWebAuthorizationBroker.AuthorizeAsync(new ClientSecrets
                {
                    ClientId = AnwendungsId,
                    ClientSecret = AnwendungsKw
                },
                    Scopes,
                    "user", System.Threading.CancellationToken.None, null).Result;

                var service = new DriveService(new BaseClientService.Initializer()
                {
                    HttpClientInitializer = credential,
                    ApplicationName = ApplicationName,
                    BaseUri = BaseUri,
                });

                var fileMetaData = new File();
                // The local time is inserted before the extension, so brief.txt becomes brief, a
                // space, the dd.MM.yyyy HH:mm:ss stamp, then .txt, and each upload gets its own
                // name.
                fileMetaData.Name = Path.GetFileNameWithoutExtension(DateiName) + " " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + Path.GetExtension(DateiName);
                fileMetaData.OriginalFilename = DateiName;
                fileMetaData.Description = "Textbausteine-Plus Dokument vom " + DateTime.Now + " (" + Environment.MachineName + ")";
                fileMetaData.MimeType = "text/plain";
                // DateiID stores the previous id, which is empty or unknown on this path.
                fileMetaData.Properties = new Dictionary<string, string>() {{ "FileTBS", "True" },
                                                                                { "CloudID", CloudID },
                                                                                { "DateiID", DateiID },
                                                                                { "LastUpload", ChangeTime.ToString(CultureInfo.InvariantCulture)},
                                                                                { "Rechner", Computername}};
                var byteArray = System.IO.File.ReadAllBytes(DateiName);
                var stream = new System.IO.MemoryStream(byteArray);
                var request = service.Files.Create(fileMetaData, stream, "text/plain");
                WriteToPipe("Beginn hochladen: " + DateTime.Now, "<INFO>");
                // The returned upload progress is not checked here.
                request.Upload();
                WriteToPipe("Ende hochladen: " + DateTime.Now, "<INFO>");
                // The new Drive id is the result the caller keeps as its DateiID for later
                // updates.
                WriteToPipe(request.ResponseBody.Id, "<RESULT>");
                WriteToPipe("Ende response: " + DateTime.Now, "<INFO>");
                WriteToPipe("", "<ENDE>");

            }
            catch (Google.GoogleApiException gex)
            {
                _log.Error("Google Fehler in GDrive: " + gex);
                WriteToPipe("Google Fehler in GDrive: " + gex, "<ERROR>");
            }
            catch (Exception ex)
            {
                _log.Error("Fehler in GDrive: " + ex);
                WriteToPipe("Fehler in GDrive: " + ex, "<ERROR>");
            }
            finally
            {
                // Runs after success and after either catch, so the parent also gets an end marker
                // after an <ERROR>.
                if (!String.IsNullOrEmpty(ClientHandle))
                 WriteToPipe("<ENDE>", "");
            }
        }

        /// <summary>
        /// Sends one frame of each message type, plus one with an empty type, so the receiving side
        /// can be checked without Drive access.
        /// </summary>
        public static void Test()
        {
            WriteToPipe("Info", "<INFO>");
            WriteToPipe("EmptyMessageType", "");
            WriteToPipe("Ressult", "<RESULT>");
            WriteToPipe("ErrorMessage", "<ERROR>");
            WriteToPipe("<ENDE>", "");
        }

        /// <summary>
        /// Returns true when LoadLibrary yields no handle, that is when fileName could not be
        /// loaded, and false when it could.
        /// </summary>
        private static bool CheckLibrary(string fileName)
        {
            return LoadLibrary(fileName) == IntPtr.Zero;
        }
        /// <summary>
        /// Backslashes are doubled before quotes are escaped; in the other order the backslash
        /// added before a quote would itself be doubled. O'Brien becomes O\'Brien; null is returned
        /// as is.
        /// </summary>
        private static string EscapeQueryValue(string value)
        {
            return value == null ? value : value.Replace("\\", "\\\\").Replace("'", "\\'");
        }
        /// <summary>
        /// Pages through all Drive files whose name and Rechner property match the current document
        /// and computer, logging each one and its properties to the pipe, and returns them as one
        /// list.
        /// </summary>
        private static List<Google.Apis.Drive.v3.Data.File> GetUpdateFiles(DriveService service)
        {
            var allFiles = new List<Google.Apis.Drive.v3.Data.File>();
            string pageToken = null;
            do
            {
                var request = service.Files.List();
                // For brief.txt on PC01 the query reads name='brief.txt' and properties has {
                // key='Rechner' and value='PC01' }. It has no trashed filter, so files in the
                // trash match too.
                request.Q = "name='" + EscapeQueryValue(Path.GetFileNameWithoutExtension(DateiName) + Path.GetExtension(DateiName)) + "' and properties has { key='Rechner' and value='" + EscapeQueryValue(Computername) + "' }";
                request.Spaces = "drive";
                request.Fields = "nextPageToken, files(id, name, parents)";
                request.PageToken = pageToken;
                var result = request.Execute();
                WriteToPipe(String.Format("{0} files found", result.Files.Count), "<INFO>");
                foreach (var file in result.Files)
                {
                    WriteToPipe("Found file: " + file.Name + " " + file.Id, "<INFO>");
                    // get properties
                    var fileRequest = service.Files.Get(file.Id);
                    fileRequest.Fields = "properties, contentHints";
                    // One extra request per match, because the list request asks only for id, name
                    // and parents.
                    var myFile = fileRequest.Execute();
                    foreach (var thisProp in myFile.Properties ?? new Dictionary<String, String>())
                    {
                        WriteToPipe("Prop found: " + thisProp.Key + " " + thisProp.Value, "<INFO>");
                    }
                }
                allFiles.AddRange(result.Files);
                pageToken = result.NextPageToken;
            } while (pageToken != null);
            return allFiles;
        }

        /// <summary>
        /// Attaches every file whose parents include orgfile.ID as a child, then repeats the search
        /// for each child, building the tree depth-first.
        /// </summary>
        private static void PopulateChildrenFromFile(CloudFileInfo orgfile, List<Google.Apis.Drive.v3.Data.File> files)
        {
            // A file with several parents is found under each of them, so it can appear more than
            // once in the tree.
            var thischilds = files.Where(c => c.Parents != null && c.Parents.Contains(orgfile.ID)).ToList();
            foreach (var thischild in thischilds)
            {
                // ListAllFiles requests only id, name and parents, so these times stay unset for
                // its nodes.
                var subfile = new CloudFileInfo { FileName = thischild.Name, ID = thischild.Id, ModifiedTime = thischild.ModifiedTime, CreatedTime = thischild.CreatedTime };
                PopulateChildrenFromFile(subfile, files);
                orgfile.Files.Add(subfile);
            }
        }

        /// <summary>
        /// Mono has no drain for pipes and throws PlatformNotSupportedException; the lines still
        /// arrive in order there, so the frame goes on without the wait.
        /// </summary>
        private static void WaitForPipeDrain()
        {
            try
            {
                _pipeClient.WaitForPipeDrain();
            }
            catch (PlatformNotSupportedException)
            {
            }
        }

        /// <summary>
        /// Sends one message as a three-line frame to the parent process and echoes the message to
        /// the console. Pipe errors are logged and swallowed, so callers never see them.
        /// </summary>
        private static void WriteToPipe(string msg, string msgType)
        {
            // The console gets only the bare message, without type or frame, even when no pipe is
            // used.
            Console.WriteLine(msg);
            if (string.IsNullOrEmpty(ClientHandle)) return;

            try
            {
                // The handle is opened only once; later calls reuse the same stream and writer.
                if (_pipeClient == null) _pipeClient = new AnonymousPipeClientStream(PipeDirection.Out, ClientHandle);
                if (_sw == null) _sw = new StreamWriter(_pipeClient);
                // Send a '<START>' message to the server process - für WinTBP
                _sw.AutoFlush = true;
                // WriteToPipe("abc", "<RESULT>") sends <START>, <RESULT>abc and <END> as separate
                // lines. Waiting after each line keeps the reader in step with the frame.
                _sw.WriteLine("<START>");
                WaitForPipeDrain();
                // An exception's text spans several lines, so an <ERROR> frame can hold more than
                // one line between <START> and <END>.
                _sw.WriteLine(msgType + msg);
                WaitForPipeDrain();
                _sw.WriteLine("<END>");
            }
            catch (Exception ex)
            {
                // Swallowing the error lets a Drive operation finish even when the parent has
                // closed the pipe.
                Console.WriteLine(ex);
                _log.Error(ex);
                // Catch the IOException that is raised if the pipe is broken or disconnected.
            }
        }
    }
}
