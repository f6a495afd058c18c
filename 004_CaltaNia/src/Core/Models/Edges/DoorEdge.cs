/*
 * Holds, as an immutable record, one door opening in a wall: its size, type, center position, bay,
 * trim string, header and sill flags, and the perimeter length it reduces. The panel, header and
 * sill flags default to false and the reduction defaults to 0, so a door built with only its size
 * set adds no members and no reduction.
 */
using CaltaNia.Models.Edges;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CaltaNia.Core.Models.Edges
{
    /// <summary>
    /// Represents a door opening edge in the MetalsAndShapes sense segment
    /// </summary>
    public record DoorEdge : IEdge
    {
        /// <summary>
        /// Id and name default to empty strings rather than null, so an edge built without them
        /// still carries text values.
        /// </summary>
        public string EdgeID { get; init; } = string.Empty;
        public string Name { get; init; } = string.Empty;
        public double Length { get; init; }
        public string LengthCalculation { get; init; } = string.Empty;
        /// <summary>
        /// A fresh dictionary per record. Equality and with-copies treat it as one shared
        /// reference, not as its contents, so two doors with equal metadata entries in separate
        /// dictionaries compare unequal.
        /// </summary>
        public Dictionary<string, object> Metadata { get; init; } = new();
        /// <summary>
        /// Stamped with local time at construction. Two records built at different moments differ
        /// here, so they are unequal even when every other value matches.
        /// </summary>
        public DateTime Generated { get; init; } = DateTime.Now;

        /// <summary>
        /// ID of the wall containing this door
        /// </summary>
        public int WallId { get; init; }

        /// <summary>
        /// Width of the door opening
        /// </summary>
        public double DoorWidth { get; init; }

        /// <summary>
        /// Height of the door panel
        /// </summary>
        public double DoorHeight { get; init; }

        /// <summary>
        /// Type of door (a value from MASEdgeTechnician.EdgeType)
        /// </summary>
        public int DoorType { get; init; }

        /// <summary>
        /// Whether this door removed panels
        /// </summary>
        public bool RemovesPanels { get; init; } = false;

        /// <summary>
        /// Position of the door center along the wall
        /// </summary>
        public double Position { get; init; }

        /// <summary>
        /// Bay number containing the door
        /// </summary>
        public int BayNumber { get; init; }

        /// <summary>
        /// Trim type for the door
        /// </summary>
        public string TrimType { get; init; } = string.Empty;

        /// <summary>
        /// Whether the door has a header member
        /// </summary>
        public bool HasHeader { get; init; } = false;

        /// <summary>
        /// Whether the door has a sill member
        /// </summary>
        public bool HasSill { get; init; } = false;

        /// <summary>
        /// Amount of perimeter length reduced from the script
        /// </summary>
        public double PerimeterReduction { get; init; } = 0;

        /// <summary>
        /// Bay ID containing the door
        /// </summary>
        public int BayId { get; init; }

        /// <summary>
        /// Elevation of the floor/slab. This is the bottom of the base/T
        /// </summary>
        public double BaseElevation { get; init; }

        /// <summary>
        /// Offset of the door from the LCS origin
        /// </summary>
        public double Offset { get; init; }
    }
}
