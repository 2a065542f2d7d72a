using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PushGdrive
{
    /// <summary>
    /// A cloud file or folder with its children. The helper sends it as JSON down the pipe and the
    /// snippet program reads it back; both programs compile this one file.
    /// </summary>
    public class CloudFileInfo
    {
        public string FileName { get; set; }
        public bool IsDirectory { get; set; }
        public string ID { get; set; }
        public string Description { get; set; }
        public IDictionary<string, string> Properties { get; set; }
        public DateTime? ModifiedTime { get; set; }
        public DateTime? CreatedTime { get; set; }
        public List<CloudFileInfo> Files { get; set; } = new List<CloudFileInfo>();

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public CloudFileInfo ToFileInfo(string json)
        {
            return JsonConvert.DeserializeObject<CloudFileInfo>(json);
        }
    }
}
