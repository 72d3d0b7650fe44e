/*
 * Builds the icon set for an operation-mode selector. For the chosen mode it returns a new OPMode
 * whose selected icon uses a non-gray image at scale 1.5, while the other two use gray images at
 * scale 1. ChangeOperationModeSymbols keeps no state between calls, so each result stands alone
 * and callers bind or copy its values. The enum starts at en_UNKNOWN = -1, which puts en_Hand at
 * 0, en_Auto at 1 and en_Holiday at 2.
 */
namespace Save_n_carry.Models.Project
{
    /// <summary>
    /// Provide Operation Mode support
    /// </summary>
    public static class OperationModeClass
    {
        #region Definitions

        /// <summary>
        /// Operation Modes
        /// </summary>
        public enum OperationModes
        {
            /// <summary>
            /// Unknown
            /// </summary>
            en_UNKNOWN = -1,

            /// <summary>
            /// Manual Mode
            /// </summary>
            en_Hand,

            /// <summary>
            /// Auto Mode
            /// </summary>
            en_Auto,

            /// <summary>
            /// Holiday Mode
            /// </summary>
            en_Holiday
        }

        /// <summary>
        /// Operation Mode information
        /// </summary>
        public class OPMode
        {
            /// <summary>
            /// Image for Auto Symbol
            /// </summary>
            public string OpertionMode_Auto_Image { get; set; }

            /// <summary>
            /// Scale for Auto Symbol
            /// </summary>
            public double OperationMode_Auto_Scale { get; set; }

            /// <summary>
            /// Image for Holiday Symbol
            /// </summary>
            public string OpertionMode_Holiday_Image { get; set; }

            /// <summary>
            /// Scale for Holiday Symbol
            /// </summary>
            public double OperationMode_Holiday_Scale { get; set; }

            /// <summary>
            /// Image for Manual Symbol
            /// </summary>
            public string OpertionMode_Manual_Image { get; set; }

            /// <summary>
            /// Scale for Manual Symbol
            /// </summary>
            public double OperationMode_Manual_Scale { get; set; }

            /// <summary>
            /// Current Operation Mode
            /// </summary>
            public OperationModes CurrentOperationMode { get; set; } = OperationModes.en_UNKNOWN;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Change Images related to Operation Mode
        /// </summary>
        /// <param name="Mode">is the defined Mode</param>
        /// <returns>converted object</returns>
        public static OPMode ChangeOperationModeSymbols(OperationModes Mode)
        {
            // A fresh object is made on each call, so CurrentOperationMode starts at its
            // en_UNKNOWN initializer until a case below overwrites it, and no two callers share an
            // instance.
            OPMode NewMode = new OPMode();

            switch (Mode)
            {
                // For Auto the highlighted image is the black variant rather than a plain name,
                // unlike Hand and Holiday, whose highlighted images simply drop the gray suffix.
                case OperationModes.en_Auto:
                    {
                        NewMode.OpertionMode_Auto_Image = "ic_auto_black.png";
                        NewMode.OpertionMode_Holiday_Image = "ic_random_gray.png";
                        NewMode.OpertionMode_Manual_Image = "ic_hand_gray.png";

                        // The 1.5 versus 1 scale is the only size cue for the active mode, so the
                        // three scales within each case must stay consistent with the image
                        // choices above.
                        NewMode.OperationMode_Auto_Scale = 1.5;
                        NewMode.OperationMode_Holiday_Scale = 1;
                        NewMode.OperationMode_Manual_Scale = 1;

                        NewMode.CurrentOperationMode = OperationModes.en_Auto;
                    }
                    break;

                case OperationModes.en_Hand:
                    {
                        NewMode.OpertionMode_Auto_Image = "ic_auto_gray.png";
                        NewMode.OpertionMode_Holiday_Image = "ic_random_gray.png";
                        NewMode.OpertionMode_Manual_Image = "ic_hand.png";

                        NewMode.OperationMode_Auto_Scale = 1;
                        NewMode.OperationMode_Holiday_Scale = 1;
                        NewMode.OperationMode_Manual_Scale = 1.5;

                        NewMode.CurrentOperationMode = OperationModes.en_Hand;
                    }
                    break;

                case OperationModes.en_Holiday:
                    {
                        NewMode.OpertionMode_Auto_Image = "ic_auto_gray.png";
                        NewMode.OpertionMode_Holiday_Image = "ic_random.png";
                        NewMode.OpertionMode_Manual_Image = "ic_hand_gray.png";

                        NewMode.OperationMode_Auto_Scale =1;
                        NewMode.OperationMode_Holiday_Scale = 1.5;
                        NewMode.OperationMode_Manual_Scale = 1;

                        NewMode.CurrentOperationMode = OperationModes.en_Holiday;
                    }
                    break;
                // Default shares the en_UNKNOWN body. Any value outside the named members, such as
                // a cast (OperationModes)5, gets all-gray icons at scale 1 and reports en_UNKNOWN
                // instead of the cast value.
                default:
                case OperationModes.en_UNKNOWN:
                    {
                        NewMode.OpertionMode_Auto_Image = "ic_auto_gray.png";
                        NewMode.OpertionMode_Holiday_Image = "ic_random_gray.png";
                        NewMode.OpertionMode_Manual_Image = "ic_hand_gray.png";

                        NewMode.OperationMode_Auto_Scale = 1;
                        NewMode.OperationMode_Holiday_Scale = 1;
                        NewMode.OperationMode_Manual_Scale = 1;
                        NewMode.CurrentOperationMode = OperationModes.en_UNKNOWN;
                    }
                    break;
            }

            // Each branch sets all three images, all three scales and the mode, so the returned
            // object never carries a null image name.
            return NewMode;
        }
        #endregion
    }
}
