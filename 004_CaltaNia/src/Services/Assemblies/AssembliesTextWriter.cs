/*
 * Writes every assembly of a job to a fixed-name text file in the given folder. WriteJob opens one
 * writer and hands it to WriteDataToFile for the ASM, CZE, INT and WIND collections in turn, so
 * their blocks appear in that order. Each block has header lines, a column heading, then one
 * fixed-width row per component.
 */
using CaltaNia.Models.Assemblies;

namespace CaltaNia.Services.Assemblies;

public class AssembliesTextWriter
{
    private const string assembliesFilename = "Assemblies.txt";
    
    public AssembliesTextWriter()
    {
    }

    /// <summary>
    /// This writes the assemblies results to a file.
    /// </summary>
    /// <param name="job"></param>
    /// <param name="folderPath"></param>
    /// <returns>The path of the written file.</returns>
    public string WriteJob(AssembliesJob job, string folderPath)
    {
        var filepath = Path.Combine(folderPath, assembliesFilename);
        // An existing file at this path is overwritten; the using declaration flushes and closes
        // it when WriteJob returns.
        using var file = new StreamWriter(filepath);
        this.WriteDataToFile(job.Id, job.ASM_FAB.Values.ToArray(), file);
        this.WriteDataToFile(job.Id, job.CZE_FAB.Values.ToArray(), file);
        this.WriteDataToFile(job.Id, job.INT_FAB.Values.ToArray(), file);
        this.WriteDataToFile(job.Id, job.WIND_FAB.Values.ToArray(), file);

        return filepath;
    }

    private void WriteDataToFile(string jobId, IEnumerable<AssemblyPart> assemblies, StreamWriter file)
    {
        foreach (var assembly in assemblies)
        {
            file.WriteLine("JobID: " + jobId);
            file.WriteLine("Assembly: " + assembly.Id);
            file.WriteLine("Member Type: " + assembly.MemberType);
            file.WriteLine("Fabrication Type: " + assembly.FabricationType);
            file.WriteLine($"Shape: {assembly.Shape}\n   Detail: {assembly.Detail}\n   Quan: {assembly.Quantity}");
            file.WriteLine("Qty   Mark        CompId  PlateID               PlateNo     Description     EMark  Type   MWid  MThk  MLen  RevLen   WtKg   nWtKg   TotWtKg   PlatesArea   WtP/Mt   NC1T/P   NC1T/W");
            foreach (var component in assembly.Components.Values)
            {
                // Weight per metre: RevisedLength is divided by 1000 before dividing, so 12 kg
                // over 3000 gives 4. RevisedLength must have a value here.
                var lenM = component.RevisedWeightKg / (component.RevisedLength!.Value / 1000);
                // RevisedWeightKg must also be set, or .Value throws; for example 2.3456 kg times
                // 2 gives 4.6912, written as 4.69.
                var elmQtyWeight = (component.RevisedWeightKg * component.Quantity).Value;
                var elmQtyWeightRounder = Math.Round(elmQtyWeight, 2);
                // Columns are left-aligned with minimum widths, so a longer value pushes later
                // columns right; the last two columns are always written as 0.
                file.WriteLine(
                    $@"{component.Quantity,-5} {component.Mark,-12} {component.PartId,-6} {component.PlateId,-22}  {component.PlateNo,-8}  {component.Description,-16} {component.EMark,-6} {component.Type,-5} {component.Width,-5} {component.Thickness,-5} {component.Length,-5} {component.RevisedLength!.Value,-8} {component.WeightKg,-7:0.##}{component.RevisedWeightKg,-8}{elmQtyWeightRounder,-9} {component.PlateSurfaceArea,-12} {Math.Round(lenM, 2),-7}  {0,-7} {0,-7}");
            }

            // A blank line separates assembly blocks.
            file.WriteLine();
        }
    }
}
