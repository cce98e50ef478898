namespace Core.Models
{
    /// <summary>
    /// The versions document of the update server.
    /// </summary>
    public class SoftwareVersionModels
    {
        public List<SoftwareVersionModel> Versions { get; set; } = [];
    }
}
