// Stands in for the drawing model of the commercial CAD library WW.Cad (not served): the model with its header,
// layers, blocks, paper-space layout and entities as DxfReader reads them from a DXF file.
using WW.Cad.Model.Entities;
using WW.Cad.Model.Objects;
using WW.Cad.Model.Tables;

namespace WW.Cad.Model
{
    public class DxfModel
    {
        public DxfHeader Header { get; } = new();

        public List<DxfLayer> Layers { get; } = new();

        public List<DxfBlock> Blocks { get; } = new();

        /// <summary>The paper-space layout, or null when the drawing has no paper-space entities.</summary>
        public DxfLayout? ActiveLayout { get; set; }

        /// <summary>All entities of the ENTITIES section, model and paper space.</summary>
        public List<DxfEntity> Entities { get; } = new();

        public DxfBlock? GetBlock(string name) => Blocks.LastOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));

        public DxfLayer? GetLayer(string name) => Layers.LastOrDefault(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public class DxfHeader
    {
        /// <summary>$TILEMODE: true (the default) when the drawing opens in model space.</summary>
        public bool ShowModelSpace { get; set; } = true;
    }
}

namespace WW.Cad.Model.Tables
{
    public class DxfLayer
    {
        public string Name { get; set; } = "0";

        public short ColorIndex { get; set; } = 7;
    }

    public class DxfBlock
    {
        public string Name { get; set; } = string.Empty;

        public WW.Math.Point3D BasePoint { get; set; }

        public List<DxfEntity> Entities { get; } = new();
    }
}

namespace WW.Cad.Model.Objects
{
    public class DxfLayout
    {
    }
}
