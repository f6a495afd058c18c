/*
 * Names the BOM editor tabs; member order sets their underlying integer values.
 */
namespace BraleRa.Wpf.Enums
{
    public enum BomEditorTabs
    {
        Accessories,
        Actions,
        Angles,
        Hardware,
        Plates,
        Secondary,
        Structural,
        Sheeting,
        Trim,
        Component,
    }
}
