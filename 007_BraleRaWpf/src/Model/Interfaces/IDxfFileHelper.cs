/*
 * Draws from the DXF file at the given path.
 */
namespace BraleRa.Wpf.Model.Interfaces
{
    public interface IDxfFileHelper
    {
        void Draw(string filePath);
    }
}
