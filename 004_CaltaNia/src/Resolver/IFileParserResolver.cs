
/*
 * Contract for picking a ParserInfo for a file name and testing parseability.
 */
namespace CaltaNia.Resolver;

public interface IFileParserResolver
{
    ParserInfo FindParserForFile(string fileName);
    bool CanParseFile(string fileName);
}
