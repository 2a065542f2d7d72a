/*
 * Runs the PushGdrive helper against the local Drive server started by DriveStandIn and checks
 * both what the helper prints and what the server keeps under Data. Each test makes its own files
 * with NewFile and uploads them through SaveNew. It then reads the server's per-id files, where
 * id.json holds the metadata and id.bin the content. SaveNew finds the new id by comparing
 * StoredIds before and after the call, so it relies on exactly one new .json appearing. One server
 * and one data folder are shared by all tests through the class fixture, so no test may assume an
 * empty store.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PushGdrive.Tests
{
    public class DriveHelperTest : IClassFixture<DriveStandIn>
    {
        readonly DriveStandIn _drive;

        public DriveHelperTest(DriveStandIn drive)
        {
            _drive = drive;
        }

        /// <summary>
        /// Each file gets its own random subfolder, so tests can reuse a file name without
        /// overwriting one another in the shared folder.
        /// </summary>
        string NewFile(string name, string text)
        {
            var dir = Path.Combine(_drive.Folder, Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            var path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Reads the metadata the server stored for an id; this throws if that id was never stored.
        /// </summary>
        JObject Meta(string id) => JObject.Parse(File.ReadAllText(Path.Combine(_drive.Data, id + ".json")));

        string SaveNew(string file, string time, string computer)
        {
            var before = _drive.StoredIds();
            var lines = _drive.Helper($"-f \"{file}\" -t \"{time}\" -c {computer}");
            // Single throws unless the call added exactly one stored id, so an upload that stores
            // nothing or stores two entries fails here rather than later.
            var id = _drive.StoredIds().Except(before).Single();
            Assert.Contains(id, lines);
            return id;
        }

        [Fact]
        public void SaveNewUploadsFileWithUploadTimeInNameAndProperties()
        {
            var file = NewFile("neu.tbs", "<ROOT>ä</ROOT>");
            var id = SaveNew(file, "2026-12-01 10:00:00", "PC1");
            var meta = Meta(id);
            // The stored name has the upload time inserted before the extension, while the local
            // file keeps its plain name.
            Assert.Matches(@"^neu \d\d\.\d\d\.\d{4} \d\d:\d\d:\d\d\.tbs$", (string)meta["name"]);
            Assert.Equal("True", (string)meta["properties"]["FileTBS"]);
            // The -t value is not stored as passed; it comes back rewritten in month/day/year
            // form.
            Assert.Equal("12/01/2026 10:00:00", (string)meta["properties"]["LastUpload"]);
            Assert.Equal("PC1", (string)meta["properties"]["Rechner"]);
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(_drive.Data, id + ".bin")));
        }

        [Fact]
        public void UpdateKeepsIdAndFindsItsFileByNameAndComputer()
        {
            var file = NewFile("o'brien.tbs", "alt");
            var id = SaveNew(file, "2026-12-01 10:00:00", "PC1");
            File.WriteAllText(file, "neu");
            // Both updates use the same id from computer PC2. The first finds 0 files by name and
            // computer because the file was stored by PC1. That update records PC2, so the second
            // update finds 1.
            var first = _drive.Helper($"-f \"{file}\" -i {id} -t \"2026-12-02 11:00:00\" -c PC2");
            var second = _drive.Helper($"-f \"{file}\" -i {id} -t \"2026-12-03 12:00:00\" -c PC2");
            Assert.Contains(id, first);
            Assert.Contains("0 files found", first);
            Assert.Contains("1 files found", second);
            var meta = Meta(id);
            // After an update, the stored name is the plain file name, without the time the first
            // upload put into it.
            Assert.Equal("o'brien.tbs", (string)meta["name"]);
            Assert.Equal("12/03/2026 12:00:00", (string)meta["properties"]["LastUpload"]);
            Assert.Equal("neu", File.ReadAllText(Path.Combine(_drive.Data, id + ".bin")));

            // The stand-in cannot store the content and drops the upload.
            File.Delete(Path.Combine(_drive.Data, id + ".bin"));
            // A directory standing where id.bin was makes the next content write fail. The helper
            // must then print its error line and <ENDE>, but not the id.
            Directory.CreateDirectory(Path.Combine(_drive.Data, id + ".bin"));
            var failed = _drive.Helper($"-f \"{file}\" -i {id} -t \"2026-12-04 13:00:00\" -c PC2");
            Assert.Contains(failed, l => l.Contains("Fehler in GDrive:"));
            Assert.DoesNotContain(id, failed);
            Assert.Contains("<ENDE>", failed);
        }

        [Fact]
        public void UpdateOfUnknownIdSavesNewFile()
        {
            var file = NewFile("x.tbs", "x");
            var before = _drive.StoredIds();
            // The id is unknown to the server and no -c is given, so the helper falls back to a
            // fresh upload and prints the new id, never the unknown one.
            var lines = _drive.Helper($"-f \"{file}\" -i unbekannt -t \"2026-12-01 10:00:00\"");
            var id = _drive.StoredIds().Except(before).Single();
            Assert.Contains(id, lines);
            Assert.DoesNotContain("unbekannt", lines);
        }

        [Fact]
        public void ListGivesEveryTbsFileUnderRoot()
        {
            var id = SaveNew(NewFile("liste.tbs", "l"), "2026-12-01 10:00:00", "PC1");
            // This metadata entry, written directly into the data folder, has no FileTBS property,
            // so the listing must leave it out.
            File.WriteAllText(Path.Combine(_drive.Data, "fremd.json"), "{\"id\": \"fremd\", \"name\": \"fremd.txt\", \"parents\": [\"p\"]}");
            // Only the line starting with { is the JSON listing; Single fails if the helper prints
            // none or more than one.
            var json = _drive.Helper("-a GetTBSFiles").Single(l => l.StartsWith("{"));
            var root = new CloudFileInfo().ToFileInfo(json);
            Assert.Equal("root", root.FileName);
            Assert.Equal("PC1", root.Files.Single(f => f.ID == id).Properties["Rechner"]);
            Assert.NotNull(root.Files.Single(f => f.ID == id).ModifiedTime);
            Assert.NotNull(root.Files.Single(f => f.ID == id).CreatedTime);
            Assert.DoesNotContain(root.Files, f => f.ID == "fremd");
        }

        [Fact]
        public void DriveLibraryCountsAsAvailableOnceLoaded()
        {
            Assert.NotNull(typeof(Google.Apis.Drive.v3.DriveService).Assembly);
            // Touching DriveService first loads the Drive assembly, after which the availability
            // check must report true.
            Assert.True(GDrive.IsGDriveAvaible());
        }

        [Fact]
        public void VersionGivesLastUploadAndComputerOrErrorWithoutThem()
        {
            var id = SaveNew(NewFile("v.tbs", "v"), "2026-12-01 10:00:00", "PC7");
            var lines = _drive.Helper($"-a GetVersionTBSFile -i {id}");
            Assert.Contains("12/01/2026 10:00:00", lines);
            Assert.Contains("Rechner:PC7", lines);
            // This entry has FileTBS but neither LastUpload nor Rechner. The version query then
            // fails with KeyNotFoundException, which the helper prints as text followed by <ENDE>.
            File.WriteAllText(Path.Combine(_drive.Data, "ohne.json"), "{\"id\": \"ohne\", \"name\": \"ohne.tbs\", \"parents\": [\"p\"], \"properties\": {\"FileTBS\": \"True\"}}");
            lines = _drive.Helper("-a GetVersionTBSFile -i ohne");
            Assert.Contains(lines, l => l.StartsWith("Fehler in GDrive: System.Collections.Generic.KeyNotFoundException"));
            Assert.Contains("<ENDE>", lines);
        }

        [Fact]
        public void LoadWritesStoredContentOrErrorForUnknownId()
        {
            var source = NewFile("laden.tbs", "");
            // Raw bytes rather than text are written, so the load round trip is compared byte for
            // byte and not through an encoding.
            File.WriteAllBytes(source, new byte[] { 0, 255, 13, 10, 0xC3, 0xA4 });
            var id = SaveNew(source, "2026-12-01 10:00:00", "PC1");
            var target = Path.Combine(_drive.Folder, "ziel.tbs");
            _drive.Helper($"-a LadeTBSFile -i {id} -f \"{target}\"");
            Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(target));
            var lines = _drive.Helper($"-a LadeTBSFile -i unbekannt -f \"{target}\"");
            // An unknown id on load gives a line prefixed with Google, unlike the plain Fehler
            // lines of the other failures.
            Assert.Contains(lines, l => l.StartsWith("Google Fehler in GDrive:"));
        }

        [Fact]
        public void MissingFileAndUnparsableTimeEndInErrors()
        {
            var lines = _drive.Helper($"-f \"{Path.Combine(_drive.Folder, "fehlt.tbs")}\"");
            Assert.Contains(lines, l => l.StartsWith("Fehler in GDrive: System.IO.FileNotFoundException"));
            // An unparsable -t is rejected before the listing starts: the Error line appears and
            // the Start HoleListTBSFiles line does not.
            lines = _drive.Helper("-a GetTBSFiles -t keinezeit");
            Assert.Contains(lines, l => l.StartsWith("Error System.FormatException"));
            Assert.DoesNotContain(lines, l => l.StartsWith("Start HoleListTBSFiles"));
        }
    }
}
