namespace Core.Models
{
    /// <summary>
    /// Serializable form of <see cref="Drawing.Location"/>.
    /// </summary>
    public class LocationModel
    {
        public int X { get; set; }
        public int Y { get; set; }
    }
}
