/*
 * Plain data model filled by the reader and read by the writers. An assembly owns its components
 * in a dictionary keyed by component part id. Both types inherit a string property bag from
 * IniPart.
 */
using System;
using System.Collections.Generic;

namespace CaltaNia.Ini
{
	public class IniAssemblyPart : IniPart
	{
		public string Id { get; set; }
		public string Shape { get; set; }
		public string Detail { get; set; }
		public string FabricationType { get; set; }
		public string MemberType { get; set; }
		/// <summary>
		/// Has an internal setter, so only code in this assembly can assign it.
		/// </summary>
		public int Quantity { get; internal set; }
		/// <summary>
		/// The reader adds entries keyed by each component's PartId, so a repeated part id in one
		/// assembly throws.
		/// </summary>
		public Dictionary<string, IniComponentPart> Components { get; set; } = new Dictionary<string, IniComponentPart>();
	}

	public class IniComponentPart : IniPart
	{
		public string PartId { get; set; }
		public string AssemblyId { get; set; }
		public string Mark { get; set; }
		public int Quantity { get; set; }
		public string Type { get; set; }
		public double Width { get; set; }
		public double? Width1 { get; set; }
		public double? Width2 { get; set; }
		public double Thickness { get; set; }
		public double Length { get; set; }
		private double? revisedLength;
		public double? RevisedLength
		{
			// Falls back to Length until a revised value is assigned, and assigning null restores
			// that fallback, so writers can call .Value safely.
			get { return revisedLength == null ? Length : revisedLength; }
			set
			{
				revisedLength = value;
			}
		}
		public double RevisedWeightKg { get; set; }
		/// <summary>
		/// Derived from WeightKg using 0.45359237 kg per pound, e.g. 4.5359237 kg gives 10 lb.
		/// </summary>
		public double WeightLb => WeightKg / 0.45359237;
		public double WeightKg { get; set; }

		public int? HoleLocation1 { get; set; }
		public double HoleDiameter1 { get; set; }
		public double HoleGage1 { get; set; }

		public string PlateId { get; set; }
		public string PlateNo { get; set; }

		public double PlateSurfaceArea { get; set; }
		public string EMark { get; set; }
		public string Description { get; set; }
		public string StandardItem { get; set; }
		public string Error { get; set; }
	}

	public class IniPart
	{
		public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
	}
}
