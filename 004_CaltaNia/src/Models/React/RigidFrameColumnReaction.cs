/*
 * Holds one rigid-frame column's support reactions at a frame line and column line, as a
 * horizontal and a vertical value for each load case: dead, collateral, live, four lateral and two
 * longitudinal wind cases, and left, right and longitudinal seismic cases. ReactSummary keeps
 * these in RigidFrameColumnReactions, added through AddRigidFrameColumnReaction.
 */
namespace CaltaNia.Models.React;

    public class RigidFrameColumnReaction
    {
        public string FrameLine { get; set; } = string.Empty;
        public string ColumnLine { get; set; } = string.Empty;


        public double DeadHorizontal { get; set; }
        public double DeadVertical { get; set; }

        public double CollateralHorizontal { get; set; }
        public double CollateralVertical { get; set; }

        public double LiveHorizontal { get; set; }
        public double LiveVertical { get; set; }

        public double WindLeft1Horizontal { get; set; }
        public double WindLeft1Vertical { get; set; }

        public double WindRight1Horizontal { get; set; }
        public double WindRight1Vertical { get; set; }

        public double WindLeft2Horizontal { get; set; }
        public double WindLeft2Vertical { get; set; }

        public double WindRight2Horizontal { get; set; }
        public double WindRight2Vertical { get; set; }

        public double WindLong1Horizontal { get; set; }
        public double WindLong1Vertical { get; set; }

        public double WindLong2Horizontal { get; set; }
        public double WindLong2Vertical { get; set; }

        public double SeismicLeftHorizontal { get; set; }
        public double SeismicLeftVertical { get; set; }

        public double SeismicRightHorizontal { get; set; }
        public double SeismicRightVertical { get; set; }

        public double SeismicLongHorizontal { get; set; }
        public double SeismicLongVertical { get; set; }

        public override string ToString()
        {
            // Shows only the dead-load pair, each rounded to one decimal. Example: frame "2",
            // column "A", 12.34 and 5.06 give "Frame 2 Col A: Dead H=12.3, V=5.1".
            return $"Frame {FrameLine} Col {ColumnLine}: Dead H={DeadHorizontal:F1}, V={DeadVertical:F1}";
        }
    }
