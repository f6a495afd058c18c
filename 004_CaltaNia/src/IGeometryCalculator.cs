/*
 * Contract giving an edge's length and text describing that calculation.
 */
using CaltaNia.Models.Edges;

public interface IGeometryCalculator {
    double CalculateLength(IEdge edge);
    string GetCalculationDescription(IEdge edge);
}
