/*
 * Declares two marker attributes that have no members and no usage restrictions.
 */
namespace CaltaNia.Models.Ship;

public class PerLengthAttribute : Attribute { }

public class PerQuantityAttribute : Attribute { }
