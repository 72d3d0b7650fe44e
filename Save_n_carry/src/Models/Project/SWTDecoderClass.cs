// Written for this repo (the class was missing): decodes one switching-time record read from a device
// (TranscieveConverter.DecodeSingleReadSWT) by the date type of its start. The switching type and
// function come from the record's code (TransceiveDefines.SWT_TYPE) and priority (SWT_PRIO).
using System.Collections.Generic;
using Plugin.Clocks;
using Save_n_carry.Models.Converter;
using static Plugin.Clocks.SchaltfunktionClass;
using static Plugin.Clocks.SchalttypClass;

namespace Save_n_carry.Models.Project
{
    /// <summary>
    /// Each Decode method returns a new object. The type and function always come from the record's
    /// priority and code.
    /// </summary>
    public static class SWTDecoderClass
    {
        /// <summary>
        /// Start (and end) as days of the year, or a year-spanning record.
        /// </summary>
        public static SchaltzeitStructClass Decode_DTYP_DOY(TranscieveConverter.SWTBytes SWTBytes)
        {
            SchaltzeitStructClass SWT = TranscieveConverter.DecodeSWT(SWTBytes);
            // This runs after DecodeSWT, so the type and function from the priority and code are
            // the ones the result keeps.
            SetSchalttypAndSchaltfunktion(SWT, SWTBytes);
            return SWT;
        }

        /// <summary>
        /// Start (and end) as days from Easter Sunday.
        /// </summary>
        public static SchaltzeitStructClass Decode_DTYP_EASTER(TranscieveConverter.SWTBytes SWTBytes)
        {
            SchaltzeitStructClass SWT = TranscieveConverter.DecodeSWT(SWTBytes);
            SetSchalttypAndSchaltfunktion(SWT, SWTBytes);
            return SWT;
        }

        /// <summary>
        /// A time on weekdays (the caller sets the weekdays). Priority 11 is both Extra and Zusatz: a clock
        /// that offers Zusatz but not Extra gets Zusatz.
        /// </summary>
        public static SchaltzeitStructClass Decode_DTYP_WDAY(TranscieveConverter.SWTBytes SWTBytes, List<ClockFunctions.en_Available_Schalttypen> Schalttypen)
        {
            // This builds a fresh object instead of using DecodeSWT. Only the type, function, time
            // and impulse are filled here.
            SchaltzeitStructClass SWT = new SchaltzeitStructClass();
            SetSchalttypAndSchaltfunktion(SWT, SWTBytes);

            // Extra can only come from the priority here, because no code in the switch below sets
            // it.
            if (SWT.Schalttyp == en_UsedSchalttyp.Extra
                && Schalttypen.Contains(ClockFunctions.en_Available_Schalttypen.ZUSATZ)
                && !Schalttypen.Contains(ClockFunctions.en_Available_Schalttypen.EXTRA))
            {
                SWT.Schalttyp = en_UsedSchalttyp.Zusatz;
            }

            SWT.Schaltzeit = SWTBytes.startTime;
            // The impulse length is copied only for impulse records. Other functions keep the
            // object's default.
            if (SWT.Schaltfunktion == en_UsedSchaltfunktion.Impuls)
            {
                SWT.Impuls = SWTBytes.impuls;
            }
            return SWT;
        }

        /// <summary>
        /// An astro time on weekdays (the caller sets the offset and the weekdays).
        /// </summary>
        public static SchaltzeitStructClass Decode_DTYP_ASTRO_OFFSET(TranscieveConverter.SWTBytes SWTBytes)
        {
            // Only the type and function are set; no time or impulse is copied from the record.
            SchaltzeitStructClass SWT = new SchaltzeitStructClass();
            SetSchalttypAndSchaltfunktion(SWT, SWTBytes);
            return SWT;
        }

        /// <summary>
        /// The Zusatz and Permanent codes carry their switching type; the others take it from the priority.
        /// A code not listed keeps the default function.
        /// </summary>
        private static void SetSchalttypAndSchaltfunktion(SchaltzeitStructClass SWT, TranscieveConverter.SWTBytes SWTBytes)
        {
            // The priority must be applied before the switch, because the Zusatz and Perm cases
            // overwrite the type it gives.
            SWT.Schalttyp = TranscieveConverter.DecodePrioToSchalttyp(SWTBytes.prio);

            // The raw byte is cast unchecked. A value that is not a listed code goes to default.
            switch ((TransceiveDefines.SWT_TYPE)SWTBytes.swt_typ)
            {
                case TransceiveDefines.SWT_TYPE.NormalOn:
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Ein;
                    break;
                case TransceiveDefines.SWT_TYPE.NormalOff:
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Aus;
                    break;
                case TransceiveDefines.SWT_TYPE.ImpulsOn:
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Impuls;
                    break;
                case TransceiveDefines.SWT_TYPE.NormalZyklus0:
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Zyklus0;
                    break;
                case TransceiveDefines.SWT_TYPE.NormalZyklus1:
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Zyklus1;
                    break;
                case TransceiveDefines.SWT_TYPE.NormalZyklus2:
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Zyklus2;
                    break;
                case TransceiveDefines.SWT_TYPE.NormalZyklus3:
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Zyklus3;
                    break;
                case TransceiveDefines.SWT_TYPE.AstroOn:
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.AstroEin;
                    break;
                case TransceiveDefines.SWT_TYPE.AstroOff:
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.AstroAus;
                    break;
                case TransceiveDefines.SWT_TYPE.NightOn:
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.NachtEin;
                    break;
                case TransceiveDefines.SWT_TYPE.NightOff:
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.NachtAus;
                    break;
                case TransceiveDefines.SWT_TYPE.Astro_Sunrise:
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.AstroImpuls_SunRise;
                    break;
                case TransceiveDefines.SWT_TYPE.Astro_Sunset:
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.AstroImpuls_SunSet;
                    break;
                case TransceiveDefines.SWT_TYPE.SPActivate:
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Aktivierung;
                    break;
                case TransceiveDefines.SWT_TYPE.ZusatzOn:
                    SWT.Schalttyp = en_UsedSchalttyp.Zusatz;
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Ein;
                    break;
                case TransceiveDefines.SWT_TYPE.ZusatzOff:
                    SWT.Schalttyp = en_UsedSchalttyp.Zusatz;
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Aus;
                    break;
                case TransceiveDefines.SWT_TYPE.ZusatzImpulsOn:
                    SWT.Schalttyp = en_UsedSchalttyp.Zusatz;
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Impuls;
                    break;
                case TransceiveDefines.SWT_TYPE.ZusatzZyklus0:
                    SWT.Schalttyp = en_UsedSchalttyp.Zusatz;
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Zyklus0;
                    break;
                case TransceiveDefines.SWT_TYPE.ZusatzZyklus1:
                    SWT.Schalttyp = en_UsedSchalttyp.Zusatz;
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Zyklus1;
                    break;
                case TransceiveDefines.SWT_TYPE.ZusatzZyklus2:
                    SWT.Schalttyp = en_UsedSchalttyp.Zusatz;
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Zyklus2;
                    break;
                case TransceiveDefines.SWT_TYPE.ZusatzZyklus3:
                    SWT.Schalttyp = en_UsedSchalttyp.Zusatz;
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Zyklus3;
                    break;
                case TransceiveDefines.SWT_TYPE.PermOn:
                    SWT.Schalttyp = en_UsedSchalttyp.Permanent;
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Ein;
                    break;
                case TransceiveDefines.SWT_TYPE.PermOff:
                    SWT.Schalttyp = en_UsedSchalttyp.Permanent;
                    SWT.Schaltfunktion = en_UsedSchaltfunktion.Aus;
                    break;
                // An unknown code leaves Schaltfunktion as it was. For DOY and EASTER that is
                // whatever DecodeSWT set; for WDAY and ASTRO it is the new object's default.
                default:
                    break;
            }
        }
    }
}
