/*
 * Holds one canopy edge as an immutable record that implements IEdge, with each init-only property
 * writing straight into a readonly backing field. Callers build an edge with an object initializer
 * that must supply EdgeID, Name and Length, because those members are required and the constructor
 * does not waive them. The parameterless constructor runs before the initializer, so every value
 * it sets is only a default that a supplied property replaces. Copies made with a with expression
 * copy these fields one by one.
 */
namespace CaltaNia.Core.Models.Edges;
using System;
using System.Collections.Generic;
using CaltaNia.Models.Edges;


/// <summary>
/// Represents an edge associated with a canopy structure, containing detailed geometric, metadata,
/// and classification information.
/// </summary>
public record CanopyEdge : IEdge
{
    /// <summary>
    /// The fields are readonly, so once initialization ends the edge cannot be changed through its
    /// own members. Only the contents of the Metadata dictionary can still change.
    /// </summary>
    private readonly string edgeID;
    private readonly string name;
    private readonly double length;
    private readonly string lengthCalculation;
    /// <summary>
    /// Record equality compares this field by reference, so two edges holding equal but separate
    /// dictionaries are not equal. A copy made with a with expression shares the same dictionary
    /// instance as its source.
    /// </summary>
    private readonly Dictionary<string, object> metadata;
    private readonly DateTime generated;
    /// <summary>
    /// Numeric and boolean fields left out of the initializer keep zero or false, and CanopyType
    /// keeps its default enum value. The record accepts any values as given, including a StartBay
    /// above EndBay or a StartPosition past EndPosition.
    /// </summary>
    private readonly int wallId;
    private readonly int startBay;
    private readonly int endBay;
    private readonly double width;
    private readonly double height;
    private readonly double slope;
    private readonly double startPosition;
    private readonly double endPosition;
    private readonly CanopyType canopyType;
    private readonly bool suppressesMainEave;
    private readonly bool hasGableExtension;
    private readonly double purlExtendStart;
    private readonly double purlExtendEnd;
    private readonly string canopyFamily;
    private readonly string canopyEdgeType;

    /// <inheritdoc />
    public required string EdgeID { get => this.edgeID; init => this.edgeID = value; }

    /// <inheritdoc />
    public required string Name { get => this.name; init => this.name = value; }

    /// <inheritdoc />
    public required double Length { get => this.length; init => this.length = value; }

    /// <inheritdoc />
    public string LengthCalculation { get => this.lengthCalculation; init => this.lengthCalculation = value; }

    /// <inheritdoc />
    public Dictionary<string, object> Metadata { get => this.metadata; init => this.metadata = value; }

    /// <inheritdoc />
    public DateTime Generated { get => this.generated; init => this.generated = value; }

    /// <summary>
    /// Gets the unique identifier of the wall associated with this canopy.
    /// </summary>
    public int WallId { get => this.wallId; init => this.wallId = value; }

    /// <summary>
    /// Gets the starting bay index for the canopy's location.
    /// </summary>
    public int StartBay { get => this.startBay; init => this.startBay = value; }

    /// <summary>
    /// Gets the ending bay index for the canopy's location.
    /// </summary>
    public int EndBay { get => this.endBay; init => this.endBay = value; }

    /// <summary>
    /// Gets the width of the canopy structure.
    /// </summary>
    public double Width { get => this.width; init => this.width = value; }

    /// <summary>
    /// Gets the height of the canopy.
    /// </summary>
    public double Height { get => this.height; init => this.height = value; }

    /// <summary>
    /// Gets the slope of the canopy.
    /// </summary>
    public double Slope { get => this.slope; init => this.slope = value; }

    /// <summary>
    /// Gets the starting linear position of the canopy edge.
    /// </summary>
    public double StartPosition { get => this.startPosition; init => this.startPosition = value; }

    /// <summary>
    /// Gets the ending linear position of the canopy edge.
    /// </summary>
    public double EndPosition { get => this.endPosition; init => this.endPosition = value; }

    /// <summary>
    /// Gets the type classification of the canopy.
    /// </summary>
    public CanopyType CanopyType { get => this.canopyType; init => this.canopyType = value; }

    /// <summary>
    /// Gets a value indicating whether the canopy suppresses the main eave overhang.
    /// </summary>
    public bool SuppressesMainEave { get => this.suppressesMainEave; init => this.suppressesMainEave = value; }

    /// <summary>
    /// Gets a value indicating whether the canopy includes a gable-end extension.
    /// </summary>
    public bool HasGableExtension { get => this.hasGableExtension; init => this.hasGableExtension = value; }

    /// <summary>
    /// Gets the purlin extension length at the start of the canopy edge.
    /// </summary>
    public double PurlExtendStart { get => this.purlExtendStart; init => this.purlExtendStart = value; }

    /// <summary>
    /// Gets the purlin extension length at the end of the canopy edge.
    /// </summary>
    public double PurlExtendEnd { get => this.purlExtendEnd; init => this.purlExtendEnd = value; }

    /// <summary>
    /// Gets the family type of the canopy structure.
    /// </summary>
    public string CanopyFamily { get => this.canopyFamily; init => this.canopyFamily = value; }

    /// <summary>
    /// Gets the specific canopy edge type or designation.
    /// </summary>
    public string CanopyEdgeType { get => this.canopyEdgeType; init => this.canopyEdgeType = value; }

    /// <summary>
    /// Initializes a new instance of the <see cref="CanopyEdge"/> class.
    /// </summary>
    public CanopyEdge()
    {
        // Strings start empty instead of null, so an edge built without LengthCalculation,
        // CanopyFamily or CanopyEdgeType still reads as empty text.
        this.edgeID = string.Empty;
        this.name = string.Empty;
        this.lengthCalculation = string.Empty;
        // Each instance gets its own dictionary, so edges do not share metadata unless a caller
        // assigns the same dictionary to several of them.
        this.metadata = new Dictionary<string, object>();
        // Generated takes the local clock time at construction, not UTC, unless the initializer
        // sets it. Copies made with a with expression keep the source's timestamp instead of
        // taking a new one.
        this.generated = DateTime.Now;
        this.canopyFamily = string.Empty;
        this.canopyEdgeType = string.Empty;
    }
}
