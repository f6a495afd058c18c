using System;
using System.Collections.Generic;
using CaltaNia.Core.Models.Edges;
using CaltaNia.Models;
using CaltaNia.Models.Edges;
using CaltaNia.Mapping;

namespace CaltaNia.Core.Factories;

/// <summary>
/// Factory for generating door and window edges from Type-13 descriptors.
/// Creates edges for openings with proper position calculations.
/// </summary>
public class DoorWindowEdgeFactory : IEdgeFactory<IEdge>
{
    private readonly BuildingModel _model;
    private readonly DesCtrlSummary _summary;
    private readonly Dictionary<string, int> _idCounters = new();


    public DoorWindowEdgeFactory(BuildingModel model, DesCtrlSummary summary)
    {
        _model = model ?? throw new ArgumentNullException(nameof(model));
        _summary = summary ?? throw new ArgumentNullException(nameof(summary));
    }

    /// <summary>
    /// Generates door and window edges from Type-13 descriptors.
    /// </summary>
    public IEnumerable<IEdge> GenerateEdges()
    {
        var edges = new List<IEdge>();
        var openings = SequentialSectionMapper.MapSequentialSection<WallOpeningData>(_summary, 13);
        
        foreach (var opening in openings)
        {
            // Calculate position on wall
            var position = CalculateOpeningPosition(opening.WallId, opening.BayId, opening.Offset);
            
            // Create opening edges (jambs, header, optional sill)
            edges.AddRange(CreateOpeningEdges(opening));
            
            // Add "BASE" removal edge for doors (when sill height is 0)
            edges.AddRange(CreateDoorBaseRemovalEdges(opening, position));
        }

        return edges;
    }

    /// <summary>
    /// Creates edges for a door/window opening: header, two jambs, and optional sill.
    /// </summary>
    private IEnumerable<IEdge> CreateOpeningEdges(WallOpeningData opening)
    {
        var position = CalculateOpeningPosition(opening.WallId, opening.BayId, opening.Offset);
        // Sill height alone decides the kind of opening: any positive sill makes it a window,
        // while zero or a negative value makes it a door. The same test picks the edge class, sill
        // edge, base removal and metadata category.
        var openingType = opening.SillHeight > 0 ? "Window" : "Door";
        // Doors and windows on the same wall get separate counter keys, so their numbers run
        // independently.
        var baseIdKey = $"{openingType}.W{opening.WallId}";

        // Create jamb edges (left and right vertical components)
        yield return CreateJambEdge(opening, position, baseIdKey, openingType);
        
        // Create header edge (top horizontal component)
        yield return CreateHeaderEdge(opening, position, baseIdKey, openingType);
        
        // Create sill edge (bottom horizontal component) for windows only
        if (opening.SillHeight > 0)
        {
            yield return CreateSillEdge(opening, position, baseIdKey);
        }
    }

    /// <summary>
    /// Creates "BASE" removal edges for doors to subtract from base edges.
    /// Only applies to doors (sill height = 0).
    /// </summary>
    private IEnumerable<IEdge> CreateDoorBaseRemovalEdges(WallOpeningData opening, double position)
    {
        // Only doors (no sill) get base removal edges
        if (opening.SillHeight > 0)
        {
            yield break; // Windows don't remove from base
        }
        
        // The key has no bay or type in it, so every door on a wall shares one running counter,
        // for example DoorRemoval.W2.Base.001 and .002.
        var baseKey = $"DoorRemoval.W{opening.WallId}{".Base"}";
        var counter = _idCounters.GetValueOrDefault(baseKey, 0) + 1;
        _idCounters[baseKey] = counter;
        
        var specificType = DetermineSpecificOpeningType(opening, "Door");
        // The deducted length is the full door width, with no allowance for jambs or trim.
        var calculation = $"{specificType} Base Removal: {opening.Width:F2} ft deducted from base edge";
        
        // Create single horizontal removal edge spanning the door width at base
        yield return new DoorBaseRemovalEdge
        {
            EdgeID = $"{baseKey}.{counter:D3}",
            Name = $"W{opening.WallId}-Door.Bay{opening.BayId}.Type{opening.Type}.BaseRemoval",
            WallId = opening.WallId,
            BayId = opening.BayId,
            DoorWidth = opening.Width,
            DoorHeight = opening.Height,
            DoorType = opening.Type,
            Position = position,
            Offset = opening.Offset,
            BaseElevation = opening.BaseElevation,
            Length = opening.Width, // Horizontal length = door width
            RemovedLength = opening.Width,
            LengthCalculation = calculation,
            RemovalType = "BaseDeduct",
            IsGroundLevel = true,
            Metadata = CreateRemovalMetadata(opening, "BaseDeduct")
        };
    }

    /// <summary>
    /// Creates a jamb edge (vertical component) at the specified edge position.
    /// </summary>
    private IEdge CreateJambEdge(WallOpeningData opening, double position, string baseIdKey, string openingType)
    {
        var jambKey = baseIdKey + ".Jambs";
        var counter = _idCounters.GetValueOrDefault(jambKey, 0) + 1;
        _idCounters[jambKey] = counter;

        // Calculate height for a single jamb edge
        var height = opening.Height;
        
        // Vertical coordinates for documentation
        var startY = opening.SillHeight;
        var endY = opening.SillHeight + opening.Height;
        
        // A single edge covers both jambs, so its length is twice the opening height. For example,
        // a 7 ft door gives a 14 ft jamb edge.
        var edgeHeight = 2 * height;
        var specificType = DetermineSpecificOpeningType(opening, openingType);
        var calculation = $"{specificType} Jamb Edge Left + {specificType} Jamb Edge Right: 2 × {height:F2} = {edgeHeight:F2} ft";
        
        // Return appropriate edge type based on opening type
        if (opening.SillHeight > 0)
        {
            return new WindowEdge
            {
                EdgeID = $"{jambKey}.{counter:D3}",
                Name = $"W{opening.WallId}-Window.Bay{opening.BayId}.Type{opening.Type}.Jambs",
                WallId = opening.WallId,
                BayId = opening.BayId,
                WindowWidth = opening.Width,
                WindowHeight = opening.Height,
                WindowType = opening.Type,
                SillHeight = opening.SillHeight,
                Offset = opening.Offset,
                BaseElevation = opening.BaseElevation,
                Position = position,
                Length = edgeHeight,
                LengthCalculation = calculation,
                Metadata = CreateMetadata(opening, "Jambs", startY, endY, height)
            };
        }
        else
        {
            return new DoorEdge
            {
                EdgeID = $"{jambKey}.{counter:D3}",
                Name = $"W{opening.WallId}-Door.Bay{opening.BayId}.Type{opening.Type}.Jambs",
                WallId = opening.WallId,
                BayId = opening.BayId,
                DoorWidth = opening.Width,
                DoorHeight = opening.Height,
                DoorType = opening.Type,
                Offset = opening.Offset,
                BaseElevation = opening.BaseElevation,
                Position = position,
                Length = edgeHeight,
                LengthCalculation = calculation,
                Metadata = CreateMetadata(opening, "Jambs", 0, opening.Height, height)
            };
        }
    }

    /// <summary>
    /// Creates a header edge (horizontal top component) of the specified opening.
    /// </summary>
    private IEdge CreateHeaderEdge(WallOpeningData opening, double position, string baseIdKey, string openingType)
    {
        var headerKey = baseIdKey + ".Header";
        var counter = _idCounters.GetValueOrDefault(headerKey, 0) + 1;
        _idCounters[headerKey] = counter;

        var length = opening.Width;
        
        var specificType = DetermineSpecificOpeningType(opening, openingType);
        var calculation = $"{specificType} Header Edge: {opening.Width:F2} ft";
        
        if (opening.SillHeight > 0)
        {
            return new WindowEdge
            {
                EdgeID = $"{headerKey}.{counter:D3}",
                Name = $"W{opening.WallId}-Window.Bay{opening.BayId}.Type{opening.Type}.Header",
                WallId = opening.WallId,
                BayId = opening.BayId,
                WindowWidth = opening.Width,
                WindowHeight = opening.Height,
                WindowType = opening.Type,
                SillHeight = opening.SillHeight,
                Offset = opening.Offset,
                BaseElevation = opening.BaseElevation,
                Position = position,
                Length = length,
                LengthCalculation = calculation,
                Metadata = CreateMetadata(opening, "Header", opening.SillHeight, opening.SillHeight + opening.Height, opening.Height)
            };
        }
        else
        {
            return new DoorEdge
            {
                EdgeID = $"{headerKey}.{counter:D3}",
                Name = $"W{opening.WallId}-Door.Bay{opening.BayId}.Type{opening.Type}.Header",
                WallId = opening.WallId,
                BayId = opening.BayId,
                DoorWidth = opening.Width,
                DoorHeight = opening.Height,
                DoorType = opening.Type,
                Offset = opening.Offset,
                BaseElevation = opening.BaseElevation,
                Position = position,
                Length = length,
                LengthCalculation = calculation,
                Metadata = CreateMetadata(opening, "Header", 0, opening.Height, opening.Height)
            };
        }
    }

    /// <summary>
    /// Creates a sill edge (horizontal bottom component) for windows.
    /// </summary>
    private WindowEdge CreateSillEdge(WallOpeningData opening, double position, string baseIdKey)
    {
        var sillKey = baseIdKey + ".Sill";
        var counter = _idCounters.GetValueOrDefault(sillKey, 0) + 1;
        _idCounters[sillKey] = counter;

        var length = opening.Width;
        
        var calculation = $"Window Sill Edge: {opening.Width:F2} ft";
        
        return new WindowEdge
        {
            EdgeID = $"{sillKey}.{counter:D3}",
            Name = $"W{opening.WallId}-Window.Bay{opening.BayId}.Type{opening.Type}.Sill",
            WallId = opening.WallId,
            BayId = opening.BayId,
            WindowWidth = opening.Width,
            WindowHeight = opening.Height,
            WindowType = opening.Type,
            SillHeight = opening.SillHeight,
            Offset = opening.Offset,
            BaseElevation = opening.BaseElevation,
            Position = position,
            Length = length,
            LengthCalculation = calculation,
            Metadata = CreateMetadata(opening, "Sill", opening.SillHeight, opening.SillHeight + opening.Height, opening.Height)
        };
    }

    /// <summary>
    /// Determines the specific opening type (Window, Door, Garage Door, etc.) based on dimensions and sill height.
    /// </summary>
    private string DetermineSpecificOpeningType(WallOpeningData opening, string baseType)
    {
        if (baseType == "Window")
        {
            return "Window";
        }
        
        // For doors, check dimensions to determine specific type
        if (baseType == "Door")
        {
            // Garage doors are typically wide and tall
            if (opening.Width >= 8.0 && opening.Height >= 8.0)
            {
                return "Garage Door";
            }
            
            // Default to Walk Door for standard doors
            return "Walk Door";
        }
        
        return baseType;
    }

    /// <summary>
    /// Calculates the position of an opening on its parent wall.
    /// </summary>
    private double CalculateOpeningPosition(int wallId, int bayId, double offset)
    {
        // Bay IDs are 1-based; bays before the given one are summed with their full Quantity, so a
        // bay entry with Quantity 3 and width 20 adds 60. A bay ID past the end of the list just
        // sums every bay.
        var bays = _model.GetBaysForWall(wallId);
        var position = 0.0;
        
        // Sum widths of previous bays
        for (int i = 0; i < bayId - 1 && i < bays.Count; i++)
        {
            // Example: bays 25×1 and 30×2 with bay ID 3 and offset 4 give 25 + 60 + 4 = 89 ft.
            position += bays[i].Width * bays[i].Quantity;
        }
        
        // Add offset within the bay
        position += offset;
        
        return position;
    }

    /// <summary>
    /// Creates metadata for opening edges.
    /// </summary>
    private static Dictionary<string, object> CreateMetadata(WallOpeningData opening, 
        string component, double sillHeight, double headerHeight, double componentHeight)
    {
        return new Dictionary<string, object>
        {
            { "EdgeCategory", opening.SillHeight > 0 ? "Window" : "Door" },
            { "WallId", opening.WallId },
            { "OpeningType", opening.Type },
            { "Component", component },
            { "SillHeight", sillHeight.ToString("F2") },
            { "HeaderHeight", headerHeight.ToString("F2") },
            { "ComponentHeight", componentHeight.ToString("F2") },
            { "Width", opening.Width.ToString("F2") },
            { "Height", opening.Height.ToString("F2") }
        };
    }

    /// <summary>
    /// Creates metadata for door removal edges.
    /// </summary>
    private static Dictionary<string, object> CreateRemovalMetadata(WallOpeningData opening,
        string removalType)
    {
        return new Dictionary<string, object>
        {
            { "EdgeCategory", "DoorRemoval" },
            { "WallId", opening.WallId },
            { "OpeningType", opening.Type },
            { "RemovalType", removalType },
            { "SillHeight", opening.SillHeight.ToString("F2") },
            { "IsGroundLevel", "True" },
            { "AffectsBaseEdge", "True" },
            { "Width", opening.Width.ToString("F2") },
            { "Height", opening.Height.ToString("F2") },
            { "DeductionAmount", opening.Width.ToString("F2") }
        };
    }
}
