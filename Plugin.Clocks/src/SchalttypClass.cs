/*
 * Lists the switching types a clock uses as one enum nested in a class that holds no state of its
 * own. The order of the main members fixes their numbers, counting from 0. The aliases at the end
 * reuse those numbers, so a value parsed or cast under an alias compares equal to its main member.
 */
namespace Plugin.Clocks
{
    public class SchalttypClass
    {
        /// <summary>
        /// Does nothing; en_UsedSchalttyp is reached through the type name, so no instance is
        /// needed to use it.
        /// </summary>
        public SchalttypClass()
        {

        }

        #region Schalttypen
        /// <summary>
        /// das sind die eigentlichen Schalttypen in der Uhr.
        /// </summary>
        public enum en_UsedSchalttyp
        {
            /// <summary>
            /// Values start at 0 and each one follows the previous. Inserting a name shifts every
            /// later number, including SP1 to SP10 and Extra.
            /// </summary>
            Standard = 0,
            Permanent,
            Zusatz,
            /// <summary>
            /// SP1 to SP10 take consecutive numbers, so SP1 is 3, SP10 is 12 and Extra follows as
            /// 13.
            /// </summary>
            SP1,
            SP2,
            SP3,
            SP4,
            SP5,
            SP6,
            SP7,
            SP8,
            SP9,
            SP10,
            Extra,
            // Further types the app names; their values follow on from Extra.
            Annual,
            DateController,
            Random,
            SAOSU,
            ASA_ESA,
            ASU_ESU,
            ASAU_ESAU,
            StandardE,
            StandardA,
            EindOAus,
            EindOAusE,
            Sonderfunktion,
            Eintausch,
            Gruppenschaltzeit,
            RCSchaltzeit,
            Astro_MitRandomisierung,
            /// <summary>
            /// Offset is 30 here, while Available_Functions.Offset is 2; a cast between the two
            /// enums keeps the number, not the name.
            /// </summary>
            Offset,
            Offset_MitRandomisierung,
            Astroschaltzeit_rampenartig_mit_Pu_Amax_Pu_Amin_Dimmer,
            Astroschaltzeit_nach_SP1_Gesamtschaltzeit,
            Astroschaltzeit_nach_SP1_offline,
            Astroschaltzeit_nach_SP1_Echtzeit,
            Astroschaltzeit_rampenartig_PMin_Dimmer,
            Astroschaltzeit_rampenartig_PMin_PMax_Dimmer,
            Astroschaltzeit_rampenartig_PMin_PMax_Dimmer_PMinTP,
            Astroschaltzeit_mit_Dimmertoleranzzeit,
            Fotoschaltzeit,
            Feiertag,
            BlindStriefen,
            Tag_Nacht,
            Temperatur_Tag,
            Temperatur_Sommer,
            Temperatur_Winter,
            Schaltuhr,
            Jalousie,
            Befeuchter_RLTAnlage,
            Lastabwurf,
            Stiegenhausbeleuchtung,
            ÖffentlicheBeleuchtung,
            IntervallErdgas,
            IntervallHeizung,
            Urlaub,
            Rollladen,
            Switch,
            /// <summary>
            /// UHRZEIT is 58, and the alias EINSCHALTEN shares it, so a switch statement may name
            /// only one of the two as a case.
            /// </summary>
            UHRZEIT,
            DEAKTIVIERT,
            Eigen24h,
            ts,
            // Date and astro types that SchaltzeitPage.SaveAndLifecycle names; no clock in the catalogue offers them.
            SchltTypAstroTageslaenge,
            SchlatTypAstroTagUndMonatzeit,
            SchltTypFixDate,
            SchltTypWeekDaysAndMonthday,
            SchlaltTypAstroDaAndAb,
            SchlaltypAstroDa,
            SchltTypAstroTagUndMonatdatum,
            SchltTypDatumsspanne,
            SchltTypAstroTageslaengeAndDatumsspanne,
            SchltTypFixDateAndDatumsspanne,
            SchltTypWeekDaysAndMonthdayAndDatumsspanne,
            // Other names the app uses for the types above.
            STANDARD = Standard,
            sofort = Standard,
            Sekunde = Standard,
            Standard24h = Standard,
            perm = Permanent,
            Permanence = Permanent,
            PRIO_Perm = Permanent,
            zusatz = Zusatz,
            KINDERLEICHT = Zusatz,
            spontan_1 = SP1,
            spontan_2 = SP2,
            spontan_3 = SP3,
            spontan_4 = SP4,
            spontan_5 = SP5,
            spontan_6 = SP6,
            spontan_7 = SP7,
            spontan_8 = SP8,
            /// <summary>
            /// spontan_8_neu maps to SP9, so its number is 11.
            /// </summary>
            spontan_8_neu = SP9,
            spontan_10 = SP10,
            PRIO_Sp1 = SP1,
            PRIO_Sp2 = SP2,
            PRIO_Sp3 = SP3,
            PRIO_Sp4 = SP4,
            PRIO_Sp5 = SP5,
            PRIO_Sp6 = SP6,
            PRIO_Sp7 = SP7,
            PRIO_Sp8 = SP8,
            PRIO_Sp9 = SP9,
            PRIO_Sp10 = SP10,
            extra = Extra,
            PRIO_Extra = Extra,
            SchltTypRandom = Random,
            EINSCHALTEN = UHRZEIT
        }
        #endregion
    }
}
