namespace Core.Models
{
    /// <summary>
    /// One released version, as listed in the versions document of the update server.
    /// </summary>
    public class SoftwareVersionModel
    {
        public DateTime Date { get; set; }
        public string DownloadUrl { get; set; }
        public string[]? NoteItems { get; set; }
        public string Notes { get; set; }
        public byte Number { get; set; }
        public bool PreRelease { get; set; }
        public long Size { get; set; }
    }
}
