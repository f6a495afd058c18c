namespace CaltaNia.Models.React
{
    /// <summary>
    /// Represents a single foundation load with horizontal and vertical reactions
    /// </summary>
    public class FoundationLoad
    {
        /// <summary>
        /// Load ID number (e.g., 2, 3, 201)
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Horizontal reaction
        /// </summary>
        public double Horizontal { get; set; }

        /// <summary>
        /// Vertical reaction
        /// </summary>
        public double Vertical { get; set; }

        /// <summary>
        /// Load type designation (A, B, C, D, E, or F)
        /// </summary>
        public LoadType Type { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public FoundationLoad()
        {
        }

        /// <summary>
        /// Constructor with values
        /// </summary>
        public FoundationLoad(int id, double horizontal, double vertical, LoadType type)
        {
            Id = id;
            Horizontal = horizontal;
            Vertical = vertical;
            Type = type;
        }

        public override string ToString()
        {
            return $"Load {Id} ({Type}): H={Horizontal:F1}, V={Vertical:F1}";
        }

        /// <summary>
        /// Forces compare within 0.001 to tolerate rounding from parsed text.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is not FoundationLoad other)
                return false;

            return Id == other.Id &&
                   Math.Abs(Horizontal - other.Horizontal) < 0.001 &&
                   Math.Abs(Vertical - other.Vertical) < 0.001 &&
                   Type == other.Type;
        }

        /// <summary>
        /// Hashes only Id and Type, so loads that count as equal within tolerance
        /// hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(Id, Type);
        }
    }
}
