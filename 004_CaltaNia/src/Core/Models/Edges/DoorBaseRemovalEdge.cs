/*
 * Holds, as an immutable record, the base length taken out or changed under one door, together
 * with its wall, bay, door size, placement and floor elevation. Every value is set through an
 * object initializer, and nothing here computes or checks it.
 */
using CaltaNia.Models.Edges;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CaltaNia.Core.Models.Edges
{
    /// <summary>
    /// Represents a base length reduction under a door (stud-trimmer) in MAS
    /// </summary>
    public record DoorBaseRemovalEdge : IEdge
    {
        public string EdgeID { get; init; } = string.Empty;
        public string Name { get; init; } = string.Empty;
        /// <summary>
        /// Defaults to 0, and the sign is not enforced here: a 3.5 removal reads -3.5 only if the
        /// builder writes it so, while RemovedLength keeps 3.5.
        /// </summary>
        public double Length { get; init; } // Negative value for removal
        public string LengthCalculation { get; init; } = string.Empty;
        /// <summary>
        /// Each instance starts with its own dictionary. Record equality compares it by reference,
        /// and a with-copy shares it, so edits through the copy also show in the original.
        /// </summary>
        public Dictionary<string, object> Metadata { get; init; } = new();
        /// <summary>
        /// Taken from the local clock when the record is built. A with-copy keeps this time because
        /// property initializers do not run again.
        /// </summary>
        public DateTime Generated { get; init; } = DateTime.Now;

        /// <summary>
        /// ID of the wall containing this door
        /// </summary>
        public int WallId { get; init; }

        /// <summary>
        /// Bay ID containing the door
        /// </summary>
        public int BayId { get; init; }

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
        /// Position of the door center along the wall
        /// </summary>
        public double Position { get; init; }

        /// <summary>
        /// Offset of the door from the LCS origin
        /// </summary>
        public double Offset { get; init; }

        /// <summary>
        /// Elevation of the floor/slab. This is the bottom of the base/T
        /// </summary>
        public double BaseElevation { get; init; }

        /// <summary>
        /// Type of removal operation (e.g., "BaseDeduct", "BaseTrims", "BaseExtend")
        /// </summary>
        public string RemovalType { get; init; } = "BaseDeduct";

        /// <summary>
        /// Length of base removed/modified (positive value)
        /// </summary>
        public double RemovedLength { get; init; }

        /// <summary>
        /// Whether this removal is at the ground level (floor slab)
        /// </summary>
        public bool IsGroundLevel { get; init; } = true;
    }
}
