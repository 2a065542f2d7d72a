/*
 * Checks that GDrive.Test writes each message kind, framed, into the anonymous pipe named by
 * GDrive.ClientHandle. ReadFrames runs on a worker task while Test writes, and the test waits at
 * most ten seconds for the <ENDE> frame.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;
using Xunit;

namespace PushGdrive.Tests
{
    public class PipeTest
    {
        /// <summary>
        /// Reads the frames the way the snippet program's GDrive.ProcessPipe does: skip to the
        /// first &lt;START&gt;, then keep every line but &lt;START&gt; and &lt;END&gt; up to &lt;ENDE&gt;.
        /// </summary>
        internal static List<string> ReadFrames(StreamReader sr)
        {
            var lines = new List<string>();
            string temp;
            // Null lines are skipped as well, so this loop keeps reading until a line starting
            // with <START> arrives.
            do temp = sr.ReadLine(); while (temp == null || !temp.StartsWith("<START>"));
            do
            {
                // At end of stream a null becomes an empty line, which is added and never matches
                // <ENDE>. A pipe closed without <ENDE> therefore keeps this loop going, which is
                // why the caller bounds its wait.
                temp = sr.ReadLine() ?? "";
                if (temp != "<START>" && temp != "<END>") lines.Add(temp);
            } while (!temp.StartsWith("<ENDE>"));
            return lines;
        }

        [Fact]
        public void TestSendsEachMessageTypeFramedDownThePipe()
        {
            using (var server = new AnonymousPipeServerStream(PipeDirection.In, HandleInheritability.None))
            using (var sr = new StreamReader(server))
            {
                // Set before Test runs, so that its output goes into this pipe.
                GDrive.ClientHandle = server.GetClientHandleAsString();
                var reader = Task.Run(() => ReadFrames(sr));
                GDrive.Test();
                Assert.True(reader.Wait(10000), "no <ENDE> frame arrived");
                Assert.Equal(new[] { "<INFO>Info", "EmptyMessageType", "<RESULT>Ressult", "<ERROR>ErrorMessage", "<ENDE>" }, reader.Result);
            }
        }
    }
}
