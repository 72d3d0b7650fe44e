/*
 * Converts a user's clock project into the byte image written to a clock's EEPROM, and decodes
 * images read back from a clock. GetCorrectIndizesForProject picks a byte layout from the transfer
 * technology, the NFC password or the BLE clock type. CreateDataArrayFromProject allocates that
 * many bytes set to 255 and has FillDataBuffer pack each switching time into an 8-byte record,
 * then write the checksums and option bytes; on the BLE path it adds option checksums. Reading
 * mirrors this: DecodeByteArrayToSWTs cuts 8-byte records for DecodeSingleReadSWT, and
 * DecodeEEPROMOptionsNFC reads options at model-specific offsets. Further helpers encode and
 * decode weekly climate records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Clocks;
using static Plugin.Clocks.TransferTechnology;
using Save_n_carry.Models.Astro;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using Save_n_carry.Models.Sonderfunktionen;

namespace Save_n_carry.Models.Converter
{

    /// <summary>
    /// Holds no instance state. Choosing the layout, packing and unpacking are all static methods,
    /// and the nested types carry offsets and unpacked record fields between them.
    /// </summary>
    public static class TranscieveConverter
    {
        public static event EventHandler ConversationFinishedEvent;

        /// <summary>
        /// Byte offsets for one clock model's EEPROM image. The defaults describe a 512-byte image
        /// checked with CRC16: options from byte 12, an options checksum at 26, a SWT checksum at
        /// 62, and 8-byte switching-time records from 64 up to 512. That is room for (512 − 64) / 8
        /// = 56 records. GetCorrectIndizesForProject overwrites whatever differs per model.
        /// FillDataBuffer and CreateDataArrayFromProject read the values and treat -1 in an
        /// optional field as "this byte does not exist".
        /// </summary>
        public class EEPROM_Indizes
        {
            /// <summary>
            /// First byte of the switching-time records. FillDataBuffer writes the records back to
            /// back from here with no gaps. The SWT checksum spans from this index to
            /// DataBufferSWT_EndIndex, so unused slots, still 255, are part of the checksum.
            /// </summary>
            public int DataBufferSWT_StartIndex { get; set; } = 64;
            public int DataBufferSWT_EndIndex { get; set; } = 512;
            /// <summary>
            /// Where the SWT checksum is stored. When IsCRC16 is true the low byte goes here and
            /// the high byte at the next index; otherwise a single byte goes here. With the
            /// defaults that is 62 and 63, just before the records at 64.
            /// </summary>
            public int SWT_CRC_StartIndex { get; set; } = 62;
            public int SWT_CRC_Range { get; set; } = (512 - 64);
            /// <summary>
            /// Byte for the position method, written as 0 for ZIP code and country or 1 for
            /// coordinates. It also starts the span the BLE path checksums, which ends at
            /// PosMethod_CRCIndex. The GMT, summer-time and language bytes inside that span (16, 17
            /// and 18 by default) must be written before that checksum is computed.
            /// </summary>
            public int PosMethod_StartIndex { get; set; } = 12;
            public int PosMethod_CRCIndex { get; set; } = 26;
            public int PosMethod_CRC_Range { get; set; } = 26 - 12;
            public int PosMethod_CRC_StartRange { get; set; } = 12;
            /// <summary>
            /// One byte holding the country index in ZIP mode, or the latitude cast to a byte in
            /// coordinate mode.
            /// </summary>
            public int CAT_Breite_StartIndex { get; set; } = 13;
            /// <summary>
            /// Two bytes, low byte first: the ZIP index minus one in ZIP mode, or the longitude in
            /// coordinate mode.
            /// </summary>
            public int LAT_Laenge_StartIndex { get; set; } = 14;
            /// <summary>
            /// Time-zone byte. Negative offsets are stored in two's complement and read back
            /// through a signed byte.
            /// </summary>
            public int GMT_StartIndex { get; set; } = 16;
            /// <summary>
            /// Summer-time rule byte, cast straight from the project's enum value.
            /// </summary>
            public int SoWi_StartIndex { get; set; } = 17;
            public int SoWi_CRCIndex { get; set; } = 26;
            public int SoWi_CRC_Range { get; set; } = 26 - 12;
            public int SoWi_CRC_StartRange { get; set; } = 12;
            /// <summary>
            /// Clock-language byte, cast straight from the project's enum value. The RC26 reader
            /// ignores it and reports en_Languages.Germany.
            /// </summary>
            public int Language_StartIndex { get; set; } = 18;
            public int Language_CRCIndex { get; set; } = 26;
            public int Language_CRC_Range { get; set; } = 26 - 12;
            public int Language_CRC_StartRange { get; set; } = 12;
            public int TimeDate_StartIndex { get; set; } = 20;
            public int TimeDate_CRCIndex { get; set; } = 26;
            public int TimeDate_CRC_Range { get; set; } = 26 - 12;
            public int TimeDate_CRC_StartRange { get; set; } = 12;
            /// <summary>
            /// Length of the buffer that CreateDataArrayFromProject allocates. Every offset in this
            /// class has to stay below it, or writing that byte throws IndexOutOfRangeException.
            /// </summary>
            public int EEPROM_END { get; set; } = 512;
            /// <summary>
            /// Selects the checksum kind: true gives a two-byte CRC16 stored low byte first, false
            /// a one-byte CRC8. On the BLE path only Funk8Kanal clocks with an ID other than 1 and
            /// BLE clock types not listed in GetCorrectIndizesForProject keep true.
            /// </summary>
            public bool IsCRC16 { get; set; } = true;

            //Exist not for all clocks function,
            //these positions has to be set explicit after call this consturctor
            public int Astro_Blocking_Morning { get; set; } = -1;
            /// <summary>
            /// Two bytes, hours then minutes, for the evening blocking time. FillDataBuffer splits
            /// the project's value with / 60 and % 60, and the RC26 reader recombines it as hours *
            /// 60 + minutes.
            /// </summary>
            public int Astro_Blocking_Evening { get; set; } = -1;
            /// <summary>
            /// One byte for the shutter run time, cast from AbfahrdauerTime, so the value must fit
            /// 0–255.
            /// </summary>
            public int Runtime_Shutterimpuls { get; set; } = -1;
            /// <summary>
            /// Byte for the output mode (RCOutputMode). In both RC layouts it equals Returnimpuls.
            /// FillDataBuffer then packs the mode into bit 7 and the return-pulse time into bits
            /// 0–6 of that single byte.
            /// </summary>
            public int IsJalousie_Rollladen { get; set; } = -1;
            public int Returnimpuls { get; set; } = -1;
            public int DisplayLight_Time { get; set; } = -1;
            /// <summary>
            /// Index of the one-byte CRC8 that the BLE path computes over the RC settings. It runs
            /// from Astro_Blocking_Morning up to this index, which with the RC offsets is bytes 24
            /// to 31.
            /// </summary>
            public int RC_Settings_CRC { get; set; } = -1;

            public int PinCode_Position { get; set; } = -1;
        }

        /// <summary>
        /// Calculates the borders in the Data Array to which the data will be written or readed
        /// </summary>
        /// <param name="project">User set Project</param>
        /// <returns>struct with all Borders</returns>
        public static EEPROM_Indizes GetCorrectIndizesForProject(UserProject project)
        {
            // Starts from the 512-byte CRC16 defaults. Technologies other than NFC and OEM BLE,
            // en_used_SC18_SC1813, and the unmatched default branches all return these defaults
            // unchanged.
            EEPROM_Indizes EEPROM_INDIZES = new EEPROM_Indizes();

            switch (project.ClockSettings.transferTechnology.Technology)
            {
                case en_Transfertechnology.en_NFC:
                    switch (project.ClockSettings.transferTechnology.NFC_Password)
                    {
                        // SC18/SC1813 keeps the defaults. CreateDataArrayFromProject writes this
                        // model at fixed offsets 68–81 and uses nothing from these indices except
                        // the 512-byte buffer length.
                        case en_NFCPasswords.en_used_SC18_SC1813:
                            break;
                        case en_NFCPasswords.en_used_1261400:
                            // Layout with 14 records of 8 bytes starting at 84, so both the record
                            // end and EEPROM_END are 84 + 112 = 196 and the buffer is 196 bytes.
                            // The one-byte CRC8 for the records sits at 83, right before them. The
                            // options move down to bytes 4–13 and 22–23.
                            EEPROM_INDIZES.DataBufferSWT_StartIndex = 84;
                            EEPROM_INDIZES.DataBufferSWT_EndIndex = 84 + 8 * 14;
                            EEPROM_INDIZES.SWT_CRC_StartIndex = 83;
                            EEPROM_INDIZES.PosMethod_StartIndex = 4;
                            EEPROM_INDIZES.PosMethod_CRCIndex = 9;
                            EEPROM_INDIZES.CAT_Breite_StartIndex = 5;
                            EEPROM_INDIZES.LAT_Laenge_StartIndex = 6;
                            EEPROM_INDIZES.GMT_StartIndex = 8;
                            EEPROM_INDIZES.SoWi_StartIndex = 22;
                            EEPROM_INDIZES.SoWi_CRCIndex = 23;
                            EEPROM_INDIZES.Language_StartIndex = 12;
                            EEPROM_INDIZES.Language_CRCIndex = 13;

                            // RC option bytes: morning blocking at 24–25, evening blocking at
                            // 26–27, run time at 28, return pulse at 29, display light at 30 and
                            // their CRC8 at 31. Setting these enables the matching writes in
                            // FillDataBuffer, which skips any field left at -1.
                            EEPROM_INDIZES.Astro_Blocking_Morning = 24;
                            EEPROM_INDIZES.Astro_Blocking_Evening =26;
                            EEPROM_INDIZES.Runtime_Shutterimpuls = 28;
                            EEPROM_INDIZES.Returnimpuls = 29;
                            EEPROM_INDIZES.DisplayLight_Time = 30;
                            EEPROM_INDIZES.RC_Settings_CRC = 31;
                            // Equal to Returnimpuls. FillDataBuffer detects the equality and
                            // shares byte 29 between the output mode in bit 7 and the return-pulse
                            // time in bits 0–6.
                            EEPROM_INDIZES.IsJalousie_Rollladen = 29;
                            EEPROM_INDIZES.EEPROM_END = 84 + 8 * 14;
                            EEPROM_INDIZES.PinCode_Position = 42;
                            EEPROM_INDIZES.IsCRC16 = false;

                            break;
                        // These passwords keep the default offsets but shorten the record area to
                        // the clock's MaxSWTs: with MaxSWTs 20 it ends at 64 + 160 = 224.
                        // EEPROM_END stays 512, so bytes 224–511 keep 255 and lie outside the SWT
                        // checksum. IsCRC16 stays true.
                        case en_NFCPasswords.en_used_28B4_SC18xx:
                        case en_NFCPasswords.en_used_000000:
                        case en_NFCPasswords.en_used_3CB2_22F5_1810:
                        case en_NFCPasswords.en_used_3CB2_2315_1823_1824_1820:
                        case en_NFCPasswords.en_used_3CB2_5B7E_1800D_1810D:
                        case en_NFCPasswords.en_used_3CB2_5B8A_1851:
                            EEPROM_INDIZES.DataBufferSWT_EndIndex = 64 + (8 * project.ClockSettings.MaxSWTs);
                            EEPROM_INDIZES.PinCode_Position = 6;
                            break;
                        default:
                            break;
                    }
                    break;
                // BLE clocks are distinguished by clock type. Every branch below that sets offsets
                // switches to CRC8 and ends the buffer right after the record area.
                case en_Transfertechnology.en_OEMBLE:

                    switch (project.ClockSettings.transferTechnology.OEM_ClockType)
                    {
                        case Plugin.BLE_ProductDefines.BLEProductDefines.en_Clock_type.Umsetzer:
                            // Umsetzer clocks: every ClockID ends up with the same layout. The
                            // default branch also assigns the CRC range fields, with the same
                            // values they have by default.
                            switch (project.ClockSettings.transferTechnology.OEM_ClockID)
                            {
                                case 7: //WS
                                case 8: //WK
                                case 9: //AWS
                                case 10: //AWK
                                   
                                    // The buffer ends with the record area. With MaxSWTs 30, both
                                    // DataBufferSWT_EndIndex and EEPROM_END are 64 + 240 = 304, so
                                    // the image is 304 bytes and nothing follows the last record
                                    // slot.
                                    EEPROM_INDIZES.DataBufferSWT_StartIndex = 64;
                                    EEPROM_INDIZES.DataBufferSWT_EndIndex = 64 + (8 * project.ClockSettings.MaxSWTs);
                                    EEPROM_INDIZES.SWT_CRC_StartIndex = 62;
                                    EEPROM_INDIZES.PosMethod_StartIndex = 12;
                                    EEPROM_INDIZES.PosMethod_CRCIndex = 26;
                                    EEPROM_INDIZES.CAT_Breite_StartIndex = 13;
                                    EEPROM_INDIZES.LAT_Laenge_StartIndex = 14;
                                    EEPROM_INDIZES.GMT_StartIndex = 16;
                                    EEPROM_INDIZES.SoWi_StartIndex = 17;
                                    EEPROM_INDIZES.SoWi_CRCIndex = 26;
                                    EEPROM_INDIZES.Language_StartIndex = 18;
                                    EEPROM_INDIZES.Language_CRCIndex = 26;
                                    EEPROM_INDIZES.EEPROM_END = 64 + (8 * project.ClockSettings.MaxSWTs);
                                    EEPROM_INDIZES.IsCRC16 = false;                                    
                                    break;
                                default:
                                    EEPROM_INDIZES.DataBufferSWT_StartIndex = 64;
                                    EEPROM_INDIZES.DataBufferSWT_EndIndex = 64 + (8 * project.ClockSettings.MaxSWTs);
                                    EEPROM_INDIZES.SWT_CRC_StartIndex = 62;
                                    EEPROM_INDIZES.PosMethod_StartIndex = 12;
                                    EEPROM_INDIZES.PosMethod_CRCIndex = 26;
                                    EEPROM_INDIZES.PosMethod_CRC_Range = (26 - 12);
                                    EEPROM_INDIZES.PosMethod_CRC_StartRange = 12;
                                    EEPROM_INDIZES.CAT_Breite_StartIndex = 13;
                                    EEPROM_INDIZES.LAT_Laenge_StartIndex = 14;
                                    EEPROM_INDIZES.GMT_StartIndex = 16;
                                    EEPROM_INDIZES.SoWi_StartIndex = 17;
                                    EEPROM_INDIZES.SoWi_CRCIndex = 26;
                                    EEPROM_INDIZES.SoWi_CRC_Range = (26 - 12);
                                    EEPROM_INDIZES.SoWi_CRC_StartRange = 12;
                                    EEPROM_INDIZES.Language_StartIndex = 18;
                                    EEPROM_INDIZES.Language_CRCIndex = 26;
                                    EEPROM_INDIZES.Language_CRC_Range = (26 - 12);
                                    EEPROM_INDIZES.Language_CRC_StartRange = 12;
                                    EEPROM_INDIZES.EEPROM_END = 64 + (8 * project.ClockSettings.MaxSWTs);
                                    EEPROM_INDIZES.IsCRC16 = false;
                                    break;
                            }
                           
                            break;
                        // Shutter controllers use the Umsetzer offsets: options at 12–18 with one
                        // CRC8 at 26, and records from 64 sized by MaxSWTs.
                        case Plugin.BLE_ProductDefines.BLEProductDefines.en_Clock_type.Rolladensteuerung:

                            EEPROM_INDIZES.DataBufferSWT_StartIndex = 64;
                            EEPROM_INDIZES.DataBufferSWT_EndIndex = 64 + (8 * project.ClockSettings.MaxSWTs);
                            EEPROM_INDIZES.SWT_CRC_StartIndex = 62;
                            EEPROM_INDIZES.PosMethod_StartIndex = 12;
                            EEPROM_INDIZES.PosMethod_CRCIndex = 26;
                            EEPROM_INDIZES.CAT_Breite_StartIndex = 13;
                            EEPROM_INDIZES.LAT_Laenge_StartIndex = 14;
                            EEPROM_INDIZES.GMT_StartIndex = 16;
                            EEPROM_INDIZES.SoWi_StartIndex = 17;
                            EEPROM_INDIZES.SoWi_CRCIndex = 26;
                            EEPROM_INDIZES.Language_StartIndex = 18;
                            EEPROM_INDIZES.Language_CRCIndex = 26;
                            EEPROM_INDIZES.EEPROM_END = 64 + (8 * project.ClockSettings.MaxSWTs);
                            EEPROM_INDIZES.IsCRC16 = false;

                            break;
                        case Plugin.BLE_ProductDefines.BLEProductDefines.en_Clock_type.Funk8Kanal:
                            // this only applies to SC1813 FTU, other FTUs get 255
                            if (project.ClockSettings.transferTechnology.OEM_ClockID == 1)
                            {
                                // Same offsets as the en_used_1261400 NFC layout: a 196-byte
                                // image, records from 84, CRC8 and the RC option bytes 24–31.
                                // PinCode_Position stays -1 here.
                                EEPROM_INDIZES.DataBufferSWT_StartIndex = 84;
                                EEPROM_INDIZES.DataBufferSWT_EndIndex = 84 + (8 * 14);
                                EEPROM_INDIZES.SWT_CRC_StartIndex = 83;
                                EEPROM_INDIZES.PosMethod_StartIndex = 4;
                                EEPROM_INDIZES.PosMethod_CRCIndex = 9;
                                EEPROM_INDIZES.CAT_Breite_StartIndex = 5;
                                EEPROM_INDIZES.LAT_Laenge_StartIndex = 6;
                                EEPROM_INDIZES.GMT_StartIndex = 8;
                                EEPROM_INDIZES.SoWi_StartIndex = 22;
                                EEPROM_INDIZES.SoWi_CRCIndex = 23;
                                EEPROM_INDIZES.Language_StartIndex = 12;
                                EEPROM_INDIZES.Language_CRCIndex = 13;

                                EEPROM_INDIZES.Astro_Blocking_Morning = 24;
                                EEPROM_INDIZES.Astro_Blocking_Evening = 26;
                                EEPROM_INDIZES.Runtime_Shutterimpuls = 28;
                                EEPROM_INDIZES.Returnimpuls = 29;
                                EEPROM_INDIZES.DisplayLight_Time = 30;
                                EEPROM_INDIZES.RC_Settings_CRC = 31;
                                EEPROM_INDIZES.IsJalousie_Rollladen = 29;
                                EEPROM_INDIZES.EEPROM_END = 84 + (8 * 14);
                                EEPROM_INDIZES.IsCRC16 = false;

                            }
                            break;
                        default:
                            break;
                    }
                    break;
            }

            return EEPROM_INDIZES;
        }

        /// <summary>
        /// Creates the Data Array which has to be writed to the EEPROM
        /// </summary>
        /// <param name="project">User project of the clock which will be programming</param>
        /// <returns>DataArray</returns>
        public static byte[] CreateDataArrayFromProject(UserProject project)
        {
            // The layout is fetched first because it fixes the buffer length, the record start and
            // every option offset used below.
            EEPROM_Indizes EEPROM_INDIZES = GetCorrectIndizesForProject(project);
            bool IsCRC16 = EEPROM_INDIZES.IsCRC16;
            // Allocating EEPROM_END bytes makes the image length follow the layout: 512 for the
            // defaults, 196 for the RC layouts, and 64 + 8 × MaxSWTs for most BLE clocks.
            byte[] DataBuffer = new byte[EEPROM_INDIZES.EEPROM_END];
            int checksum;

            //Fullfill the data array with 255 to set all SWTs + CRCs to "empty / failure"
            for (int i = 0; i < DataBuffer.Length; i++)
            {
                DataBuffer[i] = 255;
            }

            int dataBufferIndex = 0;
            DateTime actDateTime = DateTime.Now;
            SWTListClass SchaltzeitenListe = project.UserSWTList;

            // Records start at DataBufferSWT_StartIndex. FillDataBuffer receives this value and
            // advances its own copy by 8 per record.
            dataBufferIndex = EEPROM_INDIZES.DataBufferSWT_StartIndex;

            // Technologies other than NFC and OEM BLE fall to the default case and get the all-255
            // buffer back unchanged.
            switch (project.ClockSettings.transferTechnology.Technology)
            {
                case en_Transfertechnology.en_NFC:
                    switch (project.ClockSettings.transferTechnology.NFC_Password)
                    {
                        case en_NFCPasswords.en_used_SC18_SC1813:

                            // SC18/SC1813 has no record area. The loop copies at most four special
                            // times to fixed bytes, and a later entry with the same function
                            // overwrites an earlier one. Functions other than the four listed are
                            // not stored.
                            for (int i = 0; i < SchaltzeitenListe.Count(); i++)
                            {
                                switch (SchaltzeitenListe.ElementAt(i).Schaltfunktion)
                                {
                                    case SchaltfunktionClass.en_UsedSchaltfunktion.Uhrzeit_kurz:
                                        // Short and long times keep only their low byte (bytes 77
                                        // and 76), so those values must fit 0–255.
                                        DataBuffer[77] = (byte)(SchaltzeitenListe.ElementAt(i).Schaltzeit & 0xFF);
                                        break;
                                    case SchaltfunktionClass.en_UsedSchaltfunktion.Uhrzeit_lang:
                                        DataBuffer[76] = (byte)(SchaltzeitenListe.ElementAt(i).Schaltzeit & 0xFF);
                                        break;
                                    case SchaltfunktionClass.en_UsedSchaltfunktion.Abends:
                                        // Evening times use two bytes, low byte first: a value of
                                        // 0x0123 stores 0x23 at 78 and 0x01 at 79.
                                        DataBuffer[79] = (byte)((SchaltzeitenListe.ElementAt(i).Schaltzeit >> 8) & 0xFF);
                                        DataBuffer[78] = (byte)(SchaltzeitenListe.ElementAt(i).Schaltzeit & 0xFF);
                                        break;
                                    case SchaltfunktionClass.en_UsedSchaltfunktion.Abends_Zeitversch:
                                        DataBuffer[81] = (byte)((SchaltzeitenListe.ElementAt(i).Schaltzeit >> 8) & 0xFF);
                                        DataBuffer[80] = (byte)(SchaltzeitenListe.ElementAt(i).Schaltzeit & 0xFF);
                                        break;
                                    default:
                                        break;
                                }
                            }

                            // Position bytes 68–71 are written only for clocks that offer the
                            // Astro switching type. Otherwise they stay 255, but they are still
                            // covered by the checksum at 74.
                            if (project.ClockSettings.clockFunctions.Schalttypen.Contains(ClockFunctions.en_Available_Schalttypen.Astro))
                            {
                                switch (project.ClockOptions.PosMethod)
                                {
                                    case ClockPosMethods.en_PosMethods.Plz_Land:
                                        // ZIP mode stores the ZIP index minus one, low byte first.
                                        // ZIPIndex 300 becomes 299 = 0x012B, giving 0x2B at 70 and
                                        // 0x01 at 71. The FillEEPROM_StructFrom_* readers add the
                                        // one back.
                                        DataBuffer[68] = 0; //PLZ
                                        int CountryIndex = project.ClockOptions.GetLaenderIndex(project.ClockOptions.Country);
                                        // A country missing from the list gives -1.
                                        // ThrowExceptionMessage is called to report it; if
                                        // execution continues past that call, the cast below
                                        // stores 255.
                                        if (CountryIndex == -1)
                                        {
                                            ExceptionMessages.ThrowExceptionMessage("IndexError", "Land wurde nicht in der Länderliste gefunden - NFCTransceive");
                                        }
                                        DataBuffer[69] = (byte)CountryIndex;
                                        DataBuffer[70] = (byte)((project.ClockOptions.ZIPIndex - 1) & 0xFF);
                                        DataBuffer[71] = (byte)(((project.ClockOptions.ZIPIndex - 1) >> 8) & 0xFF);
                                        break;

                                    case ClockPosMethods.en_PosMethods.GPS_Signal:
                                    case ClockPosMethods.en_PosMethods.Manual:
                                        // Coordinate mode stores the latitude in one byte and the
                                        // longitude in two. A latitude of -10 is cast to 246,
                                        // which the readers map back to -10 because bytes above 90
                                        // count as negative. A longitude of -5 becomes 0xFB, 0xFF,
                                        // which the SC18xx and SC1813 readers read back as a
                                        // signed short.
                                        DataBuffer[68] = 1; //Koordinaten
                                        DataBuffer[69] = (byte)project.ClockOptions.Latitude;
                                        DataBuffer[70] = (byte)(project.ClockOptions.Longitude & 0xFF);
                                        DataBuffer[71] = (byte)((((int)project.ClockOptions.Longitude) >> 8) & 0xFF);
                                        break;
                                    default:
                                        break;
                                }
                            }

                            // Convert.ToInt16 turns the GMT offset into a whole number, and the
                            // byte cast stores negatives in two's complement. For example, -3
                            // becomes 253, which a signed-byte read turns back into -3.
                            DataBuffer[72] = (byte)(Convert.ToInt16(project.ClockOptions.GMT));
                            DataBuffer[73] = (byte)project.ClockOptions.SummerTime;

                            // CRC16 over the position, GMT and summer-time bytes from 68 up to 74,
                            // stored low byte at 74 and high byte at 75. It must run only after
                            // bytes 68–73 are final.
                            checksum = CheckSummHelper.GenerateChecksumCRC16(DataBuffer, 68, 74);
                            DataBuffer[74] = (byte)(checksum & 0xFF);
                            DataBuffer[75] = (byte)((checksum >> 8) & 0xFF);
                            break;

                        // Every other NFC password, including en_used_1261400, goes through the
                        // generic record packer with the offsets chosen above. No further option
                        // checksum is added on this path.
                        case en_NFCPasswords.en_used_000000:
                        default:
                            DataBuffer = FillDataBuffer(DataBuffer, dataBufferIndex, SchaltzeitenListe, project, IsCRC16, EEPROM_INDIZES);
                            break;
                    }

                    break;

                case en_Transfertechnology.en_OEMBLE:
                    // BLE images are filled the same way. The option checksums that follow must
                    // come after FillDataBuffer, because they cover bytes it writes.
                    DataBuffer = FillDataBuffer(DataBuffer, dataBufferIndex, SchaltzeitenListe, project, IsCRC16, EEPROM_INDIZES);
                   
                    if (IsCRC16)
                    {
                        // The CRC16 option checksum is reached only when the layout kept IsCRC16
                        // true. That happens for Funk8Kanal clocks with an ID other than 1 and for
                        // unlisted BLE clock types. It covers 12 up to 26 and fills 26–27.
                        checksum = CheckSummHelper.GenerateChecksumCRC16(DataBuffer, EEPROM_INDIZES.PosMethod_StartIndex, EEPROM_INDIZES.PosMethod_CRCIndex);
                        DataBuffer[EEPROM_INDIZES.PosMethod_CRCIndex] = (byte)(checksum & 0xFF);
                        DataBuffer[EEPROM_INDIZES.PosMethod_CRCIndex + 1] = (byte)((checksum >> 8) & 0xFF);
                    }
                    else
                    {
                        // One-byte CRC8 over PosMethod_StartIndex up to PosMethod_CRCIndex. For
                        // the Umsetzer layout that is 12 up to 26, written at 26.
                        checksum = CheckSummHelper.GenerateChecksumCRC8(DataBuffer, EEPROM_INDIZES.PosMethod_StartIndex, EEPROM_INDIZES.PosMethod_CRCIndex);
                        DataBuffer[EEPROM_INDIZES.PosMethod_CRCIndex] = (byte)(checksum & 0xFF);

                        // set the second CRC (16Bit) to empty
                        DataBuffer[EEPROM_INDIZES.PosMethod_CRCIndex + 1] = 255;

                        // Language and summer time get their own CRC8 only where their checksum
                        // byte differs from the position one. This is the case in the RC layout:
                        // language at 12 with its CRC at 13, summer time at 22 with its CRC at 23.
                        // In layouts that share byte 26, the position CRC already spans them.
                        if (EEPROM_INDIZES.Language_CRCIndex != EEPROM_INDIZES.PosMethod_CRCIndex)
                        {
                            checksum = CheckSummHelper.GenerateChecksumCRC8(DataBuffer, EEPROM_INDIZES.Language_StartIndex, EEPROM_INDIZES.Language_CRCIndex);
                            DataBuffer[EEPROM_INDIZES.Language_CRCIndex] = (byte)checksum;
                        }

                        if (EEPROM_INDIZES.SoWi_CRCIndex != EEPROM_INDIZES.PosMethod_CRCIndex)
                        {
                            checksum = CheckSummHelper.GenerateChecksumCRC8(DataBuffer, EEPROM_INDIZES.SoWi_StartIndex, EEPROM_INDIZES.SoWi_CRCIndex);
                            DataBuffer[EEPROM_INDIZES.SoWi_CRCIndex] = (byte)checksum;
                        }

                        // RC layouts also checksum bytes 24 up to 31 (blocking times, run time,
                        // return pulse and display light) into byte 31.
                        if (EEPROM_INDIZES.RC_Settings_CRC != -1)
                        {
                            checksum = CheckSummHelper.GenerateChecksumCRC8(DataBuffer, EEPROM_INDIZES.Astro_Blocking_Morning, EEPROM_INDIZES.RC_Settings_CRC);
                            DataBuffer[EEPROM_INDIZES.RC_Settings_CRC] = (byte)(checksum & 0xFF);
                        }
                    }
                    break;

                default:
                    break;
            }

            return DataBuffer;
        }

        /// <summary>
        /// Packs each switching time into an 8-byte record starting at dataBufferIndex. It then
        /// writes the SWT checksum over the record area, followed by the position, time-zone,
        /// language and RC option bytes at the layout's offsets. The list may hold at most
        /// (DataBufferSWT_EndIndex − DataBufferSWT_StartIndex) / 8 entries; extra records run past
        /// the record area, and past the buffer end they throw IndexOutOfRangeException. The array
        /// passed in is modified in place and also returned.
        /// </summary>
        public static byte[] FillDataBuffer(byte[] dataBuffer, int dataBufferIndex, SWTListClass SchaltzeitenListe, UserProject project, bool IsCRC16, EEPROM_Indizes EEPROM_INDIZES)
        {
            // Working fields of the current record. They are reset to 0 after each record, so a
            // case that does not set a field packs zero for it. The channel is recomputed from
            // each entry instead.
            int channel = 1;
            byte temp = 255;
            int Swt_typ = 0;
            int prio = 0;
            int impuls = 0;
            int startTime = 0;
            int endTime = 0;
            int startDate = 0;
            int endDate = 0;
            int d_type_start = 0;
            int d_type_end = 0;
            int flags = 0;
            int einmal = 0;

            // Receives the fields produced by EnCodeSWTForCenturyExtension for year-extended
            // entries. It is reset after every record together with the locals.
            SWTBytes SWT_Bytes = new SWTBytes();
            int checksum;

            // Records are written in list order, so the clock receives them in the order of the
            // list.
            for (int i = 0; i < SchaltzeitenListe.Count(); i++)
            {
                // The channel is the position of the first true in the entry's Kanal array. It is
                // read from project.UserSWTList at the same index, which is the list
                // CreateDataArrayFromProject passes in; channel C3 gives 2. Two bits hold the
                // channel when packed, so only values 0–3 fit.
                SchaltzeitStructClass swtStruct = SchaltzeitenListe.ElementAt(i);

                //Check fo correct channel. If it is C4 the index has to be 3, C1=0, C2=1..
                channel = Array.IndexOf(project.UserSWTList.ElementAt(i).Kanal, true);

                SchalttypClass.en_UsedSchalttyp schalttyp = SchaltzeitenListe.ElementAt(i).Schalttyp;
                SchaltfunktionClass.en_UsedSchaltfunktion Schaltfunktion = SchaltzeitenListe.ElementAt(i).Schaltfunktion;
                bool FlagForJahresuberleitung = SchaltzeitenListe.ElementAt(i).YearExtensionForSWT;

                // The switching type selects the encoding family. Types not listed fall to the
                // default and are packed with every field 0 apart from the channel.
                switch (schalttyp)
                {
                    case SchalttypClass.en_UsedSchalttyp.Sekunde:
                    case SchalttypClass.en_UsedSchalttyp.PRIO_Perm:
                    case SchalttypClass.en_UsedSchalttyp.PRIO_Sp1:
                    case SchalttypClass.en_UsedSchalttyp.PRIO_Sp2:
                    case SchalttypClass.en_UsedSchalttyp.PRIO_Sp3:
                    case SchalttypClass.en_UsedSchalttyp.PRIO_Sp4:
                    case SchalttypClass.en_UsedSchalttyp.PRIO_Sp5:
                    case SchalttypClass.en_UsedSchalttyp.PRIO_Sp6:
                    case SchalttypClass.en_UsedSchalttyp.PRIO_Sp7:
                    case SchalttypClass.en_UsedSchalttyp.PRIO_Sp8:
                    case SchalttypClass.en_UsedSchalttyp.PRIO_Sp9:
                    case SchalttypClass.en_UsedSchalttyp.PRIO_Sp10:
                    case SchalttypClass.en_UsedSchalttyp.PRIO_Extra:
                    // The shutter clocks' up and down times (fixed or deactivated) are sent as on and off.
                    case SchalttypClass.en_UsedSchalttyp.UHRZEIT:
                        // Plain time-based types, including UHRZEIT, branch further on the
                        // switching function.
                        switch (Schaltfunktion)
                        {
                            // The weekly on and off of the Bluetooth clocks (read back by SWTDecoderClass).
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Ein:
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Aus:
                                // PRIO_Perm entries get the permanent on/off record types and all
                                // others get the normal ones. The weekdays go into startDate as a
                                // bit mask, and the end fields stay 0.
                                bool IsOn = Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.Ein;
                                if (schalttyp == SchalttypClass.en_UsedSchalttyp.PRIO_Perm)
                                    Swt_typ = (int)(IsOn ? TransceiveDefines.SWT_TYPE.PermOn : TransceiveDefines.SWT_TYPE.PermOff);
                                else
                                    Swt_typ = (int)(IsOn ? TransceiveDefines.SWT_TYPE.NormalOn : TransceiveDefines.SWT_TYPE.NormalOff);
                                impuls = 0;
                                d_type_start = (int)TransceiveDefines.DTYP_START.NORMAL;
                                d_type_end = (int)TransceiveDefines.DTYP_END.NORMAL;
                                startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                startDate = SWTToUIConverter.DecodeWochentageForSQL(SchaltzeitenListe.ElementAt(i).Wochentage);
                                prio = SetPriosSPxToNormal(schalttyp);
                                break;

                            case SchaltfunktionClass.en_UsedSchaltfunktion.Datum_Uhrzeit:
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Datum_Uhrzeit_A:
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Datum_Uhrzeit_E:
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Uhrzeit_kurz:
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Uhrzeit_lang:

                                // Date-and-time functions: Uhrzeit_kurz becomes TIME_DOY and the
                                // others become MASK_DOY. Prio is not set in this case, so it
                                // stays 0 from the last reset.
                                if (Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.Uhrzeit_kurz)
                                {
                                    Swt_typ = (int)TransceiveDefines.SWT_TYPE.TIME_DOY;
                                }
                                else
                                {
                                    Swt_typ = (int)TransceiveDefines.SWT_TYPE.MASK_DOY;
                                }

                                impuls = 0;
                                d_type_start = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                d_type_end = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;

                                startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                startDate = SWTToUIConverter.DecodeWochentageForSQL(SchaltzeitenListe.ElementAt(i).Wochentage);
                                break;

                            case SchaltfunktionClass.en_UsedSchaltfunktion.Abends:
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Abends_Zeitversch:

                                // Abends becomes SUN_EVENT and Abends_Zeitversch becomes
                                // SUN_EVENT_OFFSET. The start date type GEO_TIMEZONES is what
                                // DecodeSingleReadSWT later routes to Decode_DTYP_ASTRO_OFFSET.
                                if (Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.Abends)
                                {
                                    Swt_typ = (int)TransceiveDefines.SWT_TYPE.SUN_EVENT;
                                }
                                else
                                {
                                    Swt_typ = (int)TransceiveDefines.SWT_TYPE.SUN_EVENT_OFFSET;
                                }

                                impuls = 0;
                                d_type_start = (int)TransceiveDefines.SWT_DTYPE.GEO_TIMEZONES;
                                d_type_end = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;

                                startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                startDate = SWTToUIConverter.DecodeWochentageForSQL(SchaltzeitenListe.ElementAt(i).Wochentage);
                                break;

                            case SchaltfunktionClass.en_UsedSchaltfunktion.Komfortschalter:
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Schalter:

                                // Schalter packs as SWITCH and Komfortschalter as SWITCH_A, both
                                // with the weekday mask in startDate.
                                if (Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.Schalter)
                                {
                                    Swt_typ = (int)TransceiveDefines.SWT_TYPE.SWITCH;
                                }
                                else
                                {
                                    Swt_typ = (int)TransceiveDefines.SWT_TYPE.SWITCH_A;
                                }

                                impuls = 0;
                                d_type_start = (int)TransceiveDefines.SWT_DTYPE.GEO_TIMEZONES;
                                d_type_end = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;

                                startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                startDate = SWTToUIConverter.DecodeWochentageForSQL(SchaltzeitenListe.ElementAt(i).Wochentage);
                                prio = SetPriosSPxToNormal(schalttyp);
                                break;

                            case SchaltfunktionClass.en_UsedSchaltfunktion.Impuls:
                                // Pulse records end up with type PULSE. A non-zero Impuls value
                                // makes the packer below use the pulse layout for bytes 5–7; with
                                // Impuls 0 the end-time layout is used instead.
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.MASK_DOY;
                                d_type_start = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;
                                d_type_end = (int)TransceiveDefines.SWT_DTYPE.RMP_CNT;
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.PULSE;
                                impuls = SchaltzeitenListe.ElementAt(i).Impuls;
                                startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                startDate = SWTToUIConverter.DecodeWochentageForSQL(SchaltzeitenListe.ElementAt(i).Wochentage);
                                prio = SetPriosSPxToNormal(schalttyp);
                                break;

                            case SchaltfunktionClass.en_UsedSchaltfunktion.Urlaub:
                                // Urlaub as a function gives a ROUND_ONCE record with a start and
                                // an end. Without year extension, both dates become zero-based day
                                // indices counted as in a leap year. With year extension,
                                // EnCodeSWTForCenturyExtension supplies every field.
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_ONCE;
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    // GetDayOfYear minus one gives a zero-based index that skips
                                    // 29 February in common years, so 1 March is 60 in both 2020
                                    // and 2021.
                                    startDate = GetDayOfYear(SchaltzeitenListe.ElementAt(i).StartDatum) - 1;

                                    endTime = SchaltzeitenListe.ElementAt(i).StopZeit;
                                    endDate = GetDayOfYear(SchaltzeitenListe.ElementAt(i).StopDatum) - 1;

                                    d_type_start = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                    // Holiday entries store both dates as day offsets from Easter
                                    // Sunday, with date type YDAY_OSTER. Negative offsets survive
                                    // packing in the low 10 bits, and DecodeSWT sign-extends them.
                                    if (SchaltzeitenListe.ElementAt(i).Sonderfunktion == ClockFunctions.en_Available_Sonderfunktionen.Feiertag)
                                    {
                                        startDate = Feiertagsfunktionen.GetDaysBetweenUserDateAndEasterSunday(SchaltzeitenListe.ElementAt(i).StartDatum);
                                        d_type_start = (int)TransceiveDefines.SWT_DTYPE.YDAY_OSTER;
                                        endDate = Feiertagsfunktionen.GetDaysBetweenUserDateAndEasterSunday(SchaltzeitenListe.ElementAt(i).StopDatum);
                                        d_type_end = (int)TransceiveDefines.SWT_DTYPE.YDAY_OSTER;
                                    }
                                    else
                                    {
                                        d_type_start = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                        d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                    }
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }
                               
                                prio = SetPriosSPxToNormal(schalttyp);
                                break;

                            // DCF77 sync records carry no time or date. Only the type, the date
                            // types, the channel and the prio from SetPriosSPxToNormal are set.
                            case SchaltfunktionClass.en_UsedSchaltfunktion.DCF77:
                                impuls = 0;
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.DCF_SYNC;
                                startTime = 0;
                                startDate = 0;

                                d_type_start = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;

                                prio = SetPriosSPxToNormal(schalttyp);
                                break;

                            case SchaltfunktionClass.en_UsedSchaltfunktion.REGEN_ON:
                                impuls = 0;
                                d_type_start = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;
                                d_type_end = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.RAIN_UP;
                                // Rain records take their time field from the entry's Impuls value
                                // rather than Schaltzeit, and use prio 0.
                                startTime = SchaltzeitenListe.ElementAt(i).Impuls;
                                startDate = SWTToUIConverter.DecodeWochentageForSQL(SchaltzeitenListe.ElementAt(i).Wochentage);
                                prio = 0;
                                break;

                            case SchaltfunktionClass.en_UsedSchaltfunktion.REGEN_OFF:
                                impuls = 0;
                                d_type_start = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;
                                d_type_end = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.RAIN_DOWN;
                                startTime = SchaltzeitenListe.ElementAt(i).Impuls;
                                startDate = SWTToUIConverter.DecodeWochentageForSQL(SchaltzeitenListe.ElementAt(i).Wochentage);
                                prio = 0;
                                break;

                            // Wind records carry no time or date. Only the type, the date types
                            // and the channel are set; prio and pulse are 0.
                            case SchaltfunktionClass.en_UsedSchaltfunktion.WIND_ON:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.WIND_UP;
                                impuls = 0;
                                startTime = 0;
                                startDate = 0;
                                d_type_start = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                prio = 0;
                                break;

                            case SchaltfunktionClass.en_UsedSchaltfunktion.WIND_OFF:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.WIND_DOWN;
                                impuls = 0;
                                startTime = 0;
                                startDate = 0;
                                d_type_start = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                prio = 0;
                                break;

                            case SchaltfunktionClass.en_UsedSchaltfunktion.Deactivate:

                                SWT_Bytes.DeactivateSWT();

                                // For Deactivate only the channel changes before packing. Channel
                                // 255 shifted left by one is 510, and after the byte cast the
                                // second record byte becomes 0xFE. The other locals keep their
                                // reset values.
                                channel = 255;
                                break;
                            // KOMFORT, ECO, Frost and the two Klima functions share one pattern:
                            // the weekday mask in startDate and date type EWTDAY at both ends.
                            // DecodeSingleReadSWT routes that date type to Decode_DTYP_WDAY.
                            case SchaltfunktionClass.en_UsedSchaltfunktion.KOMFORT:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.COMFORT;
                                prio = SetPriosSPxToNormal(schalttyp);
                                impuls = 0;
                                d_type_start = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;
                                d_type_end = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;
                                startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                startDate = SWTToUIConverter.DecodeWochentageForSQL(SchaltzeitenListe.ElementAt(i).Wochentage);
                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.ECO:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ECO;
                                prio = SetPriosSPxToNormal(schalttyp);
                                impuls = 0;
                                d_type_start = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;
                                d_type_end = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;
                                startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                startDate = SWTToUIConverter.DecodeWochentageForSQL(SchaltzeitenListe.ElementAt(i).Wochentage);
                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Frost:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.FROST;
                                prio = SetPriosSPxToNormal(schalttyp);
                                impuls = 0;
                                d_type_start = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;
                                d_type_end = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;
                                startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                startDate = SWTToUIConverter.DecodeWochentageForSQL(SchaltzeitenListe.ElementAt(i).Wochentage);
                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Klima_manu:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.Klima_manu;
                                prio = SetPriosSPxToNormal(schalttyp);
                                impuls = 0;
                                d_type_start = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;
                                d_type_end = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;
                                startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                startDate = SWTToUIConverter.DecodeWochentageForSQL(SchaltzeitenListe.ElementAt(i).Wochentage);
                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Klima_auto:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.Klima_auto;
                                prio = SetPriosSPxToNormal(schalttyp);
                                impuls = 0;
                                d_type_start = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;
                                d_type_end = (int)TransceiveDefines.SWT_DTYPE.EWTDAY;
                                startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                startDate = SWTToUIConverter.DecodeWochentageForSQL(SchaltzeitenListe.ElementAt(i).Wochentage);
                                break;
                            // none, Astro_korr and unknown functions set nothing. The record is
                            // written with type, prio, times and dates at 0 and only the channel
                            // filled.
                            case SchaltfunktionClass.en_UsedSchaltfunktion.none:
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Astro_korr:
                            default:
                                break;
                        }
                        break;

                    // IntervallErdgas entries all become ROUND_EVERYWEEK records dated from
                    // StartDatum, with end date type EQUAL and end date 0 unless year extension is
                    // on. Some functions use a fixed prio of 11. Those that call
                    // SetPriosSPxToNormal get 0, because that method maps IntervallErdgas to its
                    // default.
                    case SchalttypClass.en_UsedSchalttyp.IntervallErdgas:
                        switch (SchaltzeitenListe.ElementAt(i).Schaltfunktion)
                        {
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Datum_Uhrzeit:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = 11;
                                impuls = 0;
                                // Without year extension, the start date comes from
                                // CalcDayOfYear_And_dTypStartEnd, which also picks YDAY_OSTER for
                                // holiday entries. With year extension, every field comes from
                                // EnCodeSWTForCenturyExtension, and endTime then holds the year
                                // minus 2000.
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }

                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Komfortschalter:
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Schalter:
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Uhrzeit_kurz:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = SetPriosSPxToNormal(schalttyp);
                                impuls = 0;
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }

                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Impuls:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = SetPriosSPxToNormal(schalttyp);
                                // Only the Impuls function copies the pulse value, which switches
                                // the packer to the pulse layout of bytes 5–7.
                                impuls = SchaltzeitenListe.ElementAt(i).Impuls;
                                if (!FlagForJahresuberleitung)
                                {
                                    d_type_start = 0;
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }
                                
                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Abends:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = 11;
                                impuls = 0;
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }

                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Uhrzeit_lang:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = 11;
                                impuls = 0;
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }

                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Abends_Zeitversch:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = 11;
                                impuls = 0;
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }

                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Impuls14:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = 11;
                                impuls = 0;
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }

                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Impuls31:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = 11;
                                impuls = 0;
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    case SchalttypClass.en_UsedSchalttyp.Urlaub:
                        // Urlaub as a switching type: Uhrzeit_kurz becomes VACATION_UP and
                        // Uhrzeit_lang becomes VACATION_DOWN. Any other function leaves the type
                        // 0.
                        if (SchaltzeitenListe.ElementAt(i).Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.Uhrzeit_kurz)
                        {
                            Swt_typ = (int)TransceiveDefines.SWT_TYPE.VACATION_UP;
                        }
                        else if (SchaltzeitenListe.ElementAt(i).Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.Uhrzeit_lang)
                        {
                            Swt_typ = (int)TransceiveDefines.SWT_TYPE.VACATION_DOWN;
                        }

                        // Prio 12 needs bit 3 of the prio field. The low three bits, 100, go into
                        // bits 5–7 of byte 0, and the 1 goes into bit 0 of byte 1.
                        prio = 12;
                        impuls = 0;
                        if (!FlagForJahresuberleitung)
                        {
                            TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                            d_type_start = SWTDateTimeResult.d_type_start_end;
                            startDate = SWTDateTimeResult.dayOfYear;

                            // Start and end dates are derived separately. A holiday entry gets
                            // Easter offsets at both ends, while other entries get leap-year day
                            // indices at both ends.
                            SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StopDatum);
                            d_type_end = SWTDateTimeResult.d_type_start_end;
                            endDate = SWTDateTimeResult.dayOfYear;
                            startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                            endTime = SchaltzeitenListe.ElementAt(i).StopZeit;
                        }
                        else
                        {
                            SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                            endDate = SWT_Bytes.endDate;
                            flags = SWT_Bytes.flags;
                            startTime = SWT_Bytes.startTime;
                            d_type_start = SWT_Bytes.d_type_start;
                            startDate = SWT_Bytes.startDate;
                            endTime = SWT_Bytes.endTime;
                            d_type_end = SWT_Bytes.d_type_end;
                        }
                            break;
                    // IntervallHeizung mirrors IntervallErdgas, except that every function here
                    // uses prio 11.
                    case SchalttypClass.en_UsedSchalttyp.IntervallHeizung:
                        switch (SchaltzeitenListe.ElementAt(i).Schaltfunktion)
                        {
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Komfortschalter:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = 11;
                                impuls = 0;
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }
                                break;

                            case SchaltfunktionClass.en_UsedSchaltfunktion.Schalter:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = 11;
                                impuls = 0;
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }

                                break;

                            case SchaltfunktionClass.en_UsedSchaltfunktion.Uhrzeit_kurz:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = 11;
                                impuls = 0;
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }

                                break;

                            case SchaltfunktionClass.en_UsedSchaltfunktion.Impuls:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = 11;
                                impuls = SchaltzeitenListe.ElementAt(i).Impuls;
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }
                                break;

                            case SchaltfunktionClass.en_UsedSchaltfunktion.Abends:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = 11;
                                impuls = 0;
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }

                                break;

                            case SchaltfunktionClass.en_UsedSchaltfunktion.Uhrzeit_lang:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = 11;
                                impuls = 0;
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }

                                break;

                            case SchaltfunktionClass.en_UsedSchaltfunktion.Abends_Zeitversch:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = 11;
                                impuls = 0;
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }
                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Impuls14:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = 11;
                                impuls = 0;
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }

                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Impuls31:
                                Swt_typ = (int)TransceiveDefines.SWT_TYPE.ROUND_EVERYWEEK;
                                prio = 11;
                                impuls = 0;
                                if (!FlagForJahresuberleitung)
                                {
                                    startTime = SchaltzeitenListe.ElementAt(i).Schaltzeit;
                                    TranscieveConverter.SWTDateTimeResult SWTDateTimeResult = CalcDayOfYear_And_dTypStartEnd(SchaltzeitenListe.ElementAt(i), SchaltzeitenListe.ElementAt(i).StartDatum);
                                    d_type_start = SWTDateTimeResult.d_type_start_end;
                                    startDate = SWTDateTimeResult.dayOfYear;
                                    d_type_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
                                }
                                else
                                {
                                    SWT_Bytes = EnCodeSWTForCenturyExtension(SchaltzeitenListe.ElementAt(i));
                                    endDate = SWT_Bytes.endDate;
                                    flags = SWT_Bytes.flags;
                                    startTime = SWT_Bytes.startTime;
                                    d_type_start = SWT_Bytes.d_type_start;
                                    startDate = SWT_Bytes.startDate;
                                    endTime = SWT_Bytes.endTime;
                                    d_type_end = SWT_Bytes.d_type_end;
                                }

                                break;
                            default:
                                break;
                        }
                        break;

                    default:
                        break;
                }
               
                // Byte 0 holds the record type in bits 0–4 and the low three prio bits in bits
                // 5–7; the byte cast drops the rest. Prio 11 (binary 1011) with type 3 gives 352 |
                // 3 = 0x163, stored as 0x63. The remaining prio bit goes to byte 1. The type must
                // fit 5 bits, because the decoder masks it with 0x1F.
                temp =(byte)( Swt_typ | (prio << 5));
                dataBuffer[dataBufferIndex] = temp;
                dataBufferIndex++;
             
                // Byte 1 holds the once-flag in bit 7, the flags in bits 3–6, the channel in bits
                // 1–2 and prio bit 3 in bit 0. Channel 3 with prio 11 and no flags gives 0x06 |
                // 0x01 = 0x07. Year-extension flags 1 and 2 land in bit 3 and bit 4.
                temp = (byte)((einmal << 7) | (flags << 3) | (channel << 1) | (prio >> 3));
                dataBuffer[dataBufferIndex] = temp;
                dataBufferIndex++;

                // Bytes 2–3 carry an 11-bit start time. A start time of 1000 (0x3E8) puts 0xE8
                // here and 3 in the low bits of byte 3.
                dataBuffer[dataBufferIndex] = (byte)(startTime & 0xFF);
                dataBufferIndex++;


                // Byte 3 holds start time bits 8–10 in its bits 0–2 and start date bits 0–4 in its
                // bits 3–7. A start date of 300 (binary 1 0010 1100) contributes 12 << 3 = 0x60
                // here.
                int tempH = (startTime & 0x0700) >> 8;
                int tempLow = startDate & 0x1F;
                tempLow = tempLow << 3;
                temp = (byte)( tempH | tempLow);
                dataBuffer[dataBufferIndex] = temp;
                dataBufferIndex++;

                // Byte 4 holds start date bits 5–9 in its bits 0–4 and the 3-bit start date type
                // in bits 5–7; for 300 the upper part is 288 >> 5 = 9. The date field therefore
                // covers 0–1023, which fits day indices and Easter offsets in 10-bit two's
                // complement.
                tempH = (startDate & 0x03E0) >> 5;
                tempLow = d_type_start & 0x07;
                tempLow = tempLow << 5;
                temp = (byte)(tempH | tempLow);
                dataBuffer[dataBufferIndex] = temp;
                dataBufferIndex++;

                // Bytes 5–7 have two layouts. A non-zero pulse stores the pulse low and high bytes
                // and puts only the end date type in byte 7. Otherwise end time and end date are
                // packed exactly like the start fields. DecodeSingleReadSWT reads both
                // interpretations and leaves the choice to the record type.
                if (impuls != 0)
                {
                    temp = (byte)(impuls & 0xFF);
                    dataBuffer[dataBufferIndex] = temp;
                    dataBufferIndex++;

                    temp = (byte)(impuls >> 8);
                    dataBuffer[dataBufferIndex] = temp;
                    dataBufferIndex++;

                    // Bits 0–4 of byte 7 are 0 in the pulse layout. Neither branch advances the
                    // index after its last byte; the shared increment below moves to the next
                    // record, so each record takes exactly 8 bytes.
                    temp = (byte)((d_type_end & 0x07) << 5);
                    dataBuffer[dataBufferIndex] = temp;
                }
                else
                {
                    temp = (byte)(endTime & 0xFF);
                    dataBuffer[dataBufferIndex] = temp;
                    dataBufferIndex++;

                    tempH = (endTime & 0x0700) >> 8;
                    tempLow = endDate & 0x1F;
                    tempLow = tempLow << 3;
                    temp = (byte)(tempH | tempLow);
                    dataBuffer[dataBufferIndex] = temp;
                    dataBufferIndex++;

                    tempH = (endDate & 0x03E0) >> 5;
                    tempLow = d_type_end & 0x07;
                    tempLow = tempLow << 5;
                    temp = (byte)(tempH | tempLow);
                    dataBuffer[dataBufferIndex] = temp;
                }

                dataBufferIndex++;

                //reset the Variables
                SWT_Bytes.ResetSWTBytes();
                // Clearing the fields keeps values such as a vacation end date or year-extension
                // flags from leaking into the next record.
                Swt_typ = 0;
                prio = 0;
                impuls = 0;
                startTime = 0;
                endTime = 0;
                startDate = 0;
                endDate = 0;
                d_type_start = 0;
                d_type_end = 0;
                flags = 0;
                einmal = 0;
            }

            //Calculate the CRC from the Databuffer beginning from DataBufferSWT_StartIndex to EEPROM_INDIZES.DataBufferSWT_EndIndex
            if (IsCRC16)
            {
                // The checksum runs after all records are written, so it covers them and any
                // untouched slots up to DataBufferSWT_EndIndex. The option bytes written
                // afterwards lie outside it.
                checksum = CheckSummHelper.GenerateChecksumCRC16(dataBuffer, EEPROM_INDIZES.DataBufferSWT_StartIndex, EEPROM_INDIZES.DataBufferSWT_EndIndex);
                dataBuffer[EEPROM_INDIZES.SWT_CRC_StartIndex] = (byte)(checksum & 0xFF);
                dataBuffer[EEPROM_INDIZES.SWT_CRC_StartIndex + 1] = (byte)((checksum >> 8) & 0xFF);
            }
            else
            {
                // CRC8 layouts store a single byte at SWT_CRC_StartIndex. In the RC layouts the
                // next byte is the first record, so a second checksum byte must not be written
                // there.
                checksum = CheckSummHelper.GenerateChecksumCRC8(dataBuffer, EEPROM_INDIZES.DataBufferSWT_StartIndex, EEPROM_INDIZES.DataBufferSWT_EndIndex);
                dataBuffer[EEPROM_INDIZES.SWT_CRC_StartIndex] = (byte)(checksum & 0xFF);
            }

            // Position bytes use the same encoding as the SC18/SC1813 branch of
            // CreateDataArrayFromProject, here at the layout's offsets. Clocks without the Astro
            // switching type keep what the buffer held, which is 255 when called from
            // CreateDataArrayFromProject.
            if (project.ClockSettings.clockFunctions.Schalttypen.Contains(ClockFunctions.en_Available_Schalttypen.Astro))
            {
                switch (project.ClockOptions.PosMethod)
                {
                    case ClockPosMethods.en_PosMethods.Plz_Land:
                        dataBuffer[EEPROM_INDIZES.PosMethod_StartIndex] = 0; //PLZ
                        int CountryIndex = project.ClockOptions.GetLaenderIndex(project.ClockOptions.Country);
                        if (CountryIndex == -1)
                        {
                            ExceptionMessages.ThrowExceptionMessage("IndexError", "Land wurde nicht in der Länderliste gefunden - NFCTransceive");
                        }
                        dataBuffer[EEPROM_INDIZES.CAT_Breite_StartIndex] = (byte)CountryIndex;
                        dataBuffer[EEPROM_INDIZES.LAT_Laenge_StartIndex] = (byte)((project.ClockOptions.ZIPIndex - 1) & 0xFF);
                        dataBuffer[EEPROM_INDIZES.LAT_Laenge_StartIndex + 1] = (byte)(((project.ClockOptions.ZIPIndex - 1) >> 8) & 0xFF);
                        break;

                    case ClockPosMethods.en_PosMethods.GPS_Signal:
                    case ClockPosMethods.en_PosMethods.Manual:
                        dataBuffer[EEPROM_INDIZES.PosMethod_StartIndex] = 1; //Koordinaten
                        dataBuffer[EEPROM_INDIZES.CAT_Breite_StartIndex] = (byte)project.ClockOptions.Latitude;
                        dataBuffer[EEPROM_INDIZES.LAT_Laenge_StartIndex] = (byte)(project.ClockOptions.Longitude & 0xFF);
                        dataBuffer[EEPROM_INDIZES.LAT_Laenge_StartIndex + 1] = (byte)((((int)project.ClockOptions.Longitude) >> 8) & 0xFF);
                        break;
                    default:
                        break;
                }
            }

            // Time zone, summer-time rule and language are written for every layout that reaches
            // this method. Any checksums over them are computed afterwards by
            // CreateDataArrayFromProject on the BLE path.
            dataBuffer[EEPROM_INDIZES.GMT_StartIndex] = (byte)(Convert.ToInt16(project.ClockOptions.GMT));
            dataBuffer[EEPROM_INDIZES.SoWi_StartIndex] = (byte)project.ClockOptions.SummerTime;
            dataBuffer[EEPROM_INDIZES.Language_StartIndex] = (byte)project.ClockOptions.Language;

            if (EEPROM_INDIZES.Astro_Blocking_Evening != -1)
            {
                // The evening blocking time is split into two bytes with / 60 and % 60, so 90
                // becomes 1 and 30. The RC26 reader recombines it as hours * 60 + minutes.
                dataBuffer[EEPROM_INDIZES.Astro_Blocking_Evening] = (byte)(project.ClockSettings.clockOptions.SperrzeitAbends / 60);
                dataBuffer[EEPROM_INDIZES.Astro_Blocking_Evening + 1] = (byte)(project.ClockSettings.clockOptions.SperrzeitAbends % 60);
            }

            if (EEPROM_INDIZES.Astro_Blocking_Morning != -1)
            {
                dataBuffer[EEPROM_INDIZES.Astro_Blocking_Morning] = (byte)(project.ClockSettings.clockOptions.SperrzeitMorgens / 60);
                dataBuffer[EEPROM_INDIZES.Astro_Blocking_Morning + 1] = (byte)(project.ClockSettings.clockOptions.SperrzeitMorgens % 60);
            }

            if (EEPROM_INDIZES.Runtime_Shutterimpuls != -1)
            {
                // The run time is a single byte, so values above 255 lose their high bits in the
                // cast.
                dataBuffer[EEPROM_INDIZES.Runtime_Shutterimpuls] = (byte)(project.ClockSettings.clockOptions.AbfahrdauerTime);
            }

            // The output mode is written before the return pulse. The return-pulse step can then
            // shift the mode into bit 7 of the shared byte; swapping the two blocks would lose the
            // mode.
            if (EEPROM_INDIZES.IsJalousie_Rollladen != -1)
            {
                if (EEPROM_INDIZES.Returnimpuls == EEPROM_INDIZES.IsJalousie_Rollladen)
                {
                    dataBuffer[EEPROM_INDIZES.Returnimpuls] = (byte)project.ClockSettings.clockOptions.RCOutputMode;
                }
                else
                {
                    dataBuffer[EEPROM_INDIZES.IsJalousie_Rollladen] = (byte)project.ClockSettings.clockOptions.RCOutputMode;
                }


            }

            if (EEPROM_INDIZES.Returnimpuls != -1)
            {
                if (EEPROM_INDIZES.Returnimpuls == EEPROM_INDIZES.IsJalousie_Rollladen)
                {
                    // In the shared byte, the mode already stored moves to bit 7 and the
                    // return-pulse time fills bits 0–6. Mode 1 with time 20 gives 128 | 20 = 148,
                    // and the RC26 reader splits it back with & 0x7F and & 0x80. Only bit 0 of the
                    // mode survives the shift, and the time must stay below 128.
                    dataBuffer[EEPROM_INDIZES.Returnimpuls] = (byte)((dataBuffer[EEPROM_INDIZES.Returnimpuls] << 7) |(project.ClockSettings.clockOptions.RückfahrimpulsTime));
                }
                else
                {
                    // Layouts with a separate return-pulse byte store the time there on its own.
                    dataBuffer[EEPROM_INDIZES.Returnimpuls] = (byte)(project.ClockSettings.clockOptions.RückfahrimpulsTime);
                }
            }

            if (EEPROM_INDIZES.DisplayLight_Time != -1)
            {
                // The display light time is stored in tens: 120 becomes 12, and the RC26 reader
                // multiplies by 10. A remainder such as the 5 in 125 is dropped.
                dataBuffer[EEPROM_INDIZES.DisplayLight_Time] = (byte)(project.ClockSettings.clockOptions.DisplayBeleuchtungTime / 10);
            }

            return dataBuffer;
        }

        /// <summary>
        /// Sets the Prios for the SP1-SP10 to 0-9 to have the normal order
        /// </summary>
        /// <param name="schalttyp">Channel which shouls be set</param>
        /// <returns>return the int value to set the channel back in normal order</returns>
        public static int SetPriosSPxToNormal(SchalttypClass.en_UsedSchalttyp schalttyp)
        {
            // Maps a switching type to the 4-bit prio packed across bytes 0 and 1 of a record.
            // PRIO_Sp1 to PRIO_Sp10 give 1 to 10 and PRIO_Extra gives 11. Sekunde and every other
            // type, including PRIO_Perm, UHRZEIT and the interval types, give 0.
            int ret = 0;

            switch (schalttyp)
            {
                case SchalttypClass.en_UsedSchalttyp.PRIO_Sp1:
                    ret = 1;
                    break;
                case SchalttypClass.en_UsedSchalttyp.PRIO_Sp2:
                    ret = 2;
                    break;
                case SchalttypClass.en_UsedSchalttyp.PRIO_Sp3:
                    ret = 3;
                    break;
                case SchalttypClass.en_UsedSchalttyp.PRIO_Sp4:
                    ret = 4;
                    break;
                case SchalttypClass.en_UsedSchalttyp.PRIO_Sp5:
                    ret = 5;
                    break;
                case SchalttypClass.en_UsedSchalttyp.PRIO_Sp6:
                    ret = 6;
                    break;
                case SchalttypClass.en_UsedSchalttyp.PRIO_Sp7:
                    ret = 7;
                    break;
                case SchalttypClass.en_UsedSchalttyp.PRIO_Sp8:
                    ret = 8;
                    break;
                case SchalttypClass.en_UsedSchalttyp.PRIO_Sp9:
                    ret = 9;
                    break;
                case SchalttypClass.en_UsedSchalttyp.PRIO_Sp10:
                    ret = 10;
                    break;
                case SchalttypClass.en_UsedSchalttyp.Sekunde:
                    ret = 0;
                    break;
                case SchalttypClass.en_UsedSchalttyp.PRIO_Extra:
                    ret = 11;
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Uses the PRIO value to set the UI element as well as return the Schalttyp. This is needed beacause the PRIOS are shiftet to the right in normal order.
        /// </summary>
        /// <param name="prio">Input is the priority numer</param>
        /// <returns>retruns the spezific SP number</returns>
        public static SchalttypClass.en_UsedSchalttyp DecodePrioToSchalttyp(int prio)
        {
            // Maps a prio read back from a record to a switching type. Values outside SWT_PRIO
            // become EMPTY first; EMPTY, NORMAL and anything unmatched come back as Sekunde.
            SchalttypClass.en_UsedSchalttyp ret = SchalttypClass.en_UsedSchalttyp.Sekunde;

            TransceiveDefines.SWT_PRIO enumPRIO = TransceiveDefines.SWT_PRIO.EMPTY;
            // Enum.IsDefined keeps an arbitrary 4-bit value from being cast into an undefined
            // SWT_PRIO member.
            if (Enum.IsDefined(typeof(TransceiveDefines.SWT_PRIO), prio))
            {
                enumPRIO = (TransceiveDefines.SWT_PRIO)prio;
            }

            switch (enumPRIO)
            {
                case TransceiveDefines.SWT_PRIO.SP1:
                    ret = SchalttypClass.en_UsedSchalttyp.PRIO_Sp1;
                    break;

                case TransceiveDefines.SWT_PRIO.SP2:
                    ret = SchalttypClass.en_UsedSchalttyp.PRIO_Sp2;
                    break;

                case TransceiveDefines.SWT_PRIO.SP3:
                    ret = SchalttypClass.en_UsedSchalttyp.PRIO_Sp3;
                    break;

                case TransceiveDefines.SWT_PRIO.SP4:
                    ret = SchalttypClass.en_UsedSchalttyp.PRIO_Sp4;
                    break;

                case TransceiveDefines.SWT_PRIO.SP5:
                    ret = SchalttypClass.en_UsedSchalttyp.PRIO_Sp5;
                    break;

                case TransceiveDefines.SWT_PRIO.SP6:
                    ret = SchalttypClass.en_UsedSchalttyp.PRIO_Sp6;
                    break;

                case TransceiveDefines.SWT_PRIO.SP7:
                    ret = SchalttypClass.en_UsedSchalttyp.PRIO_Sp7;
                    break;

                case TransceiveDefines.SWT_PRIO.SP8:
                    ret = SchalttypClass.en_UsedSchalttyp.PRIO_Sp8;
                    break;

                case TransceiveDefines.SWT_PRIO.SP9:
                    ret = SchalttypClass.en_UsedSchalttyp.PRIO_Sp9;
                    break;

                case TransceiveDefines.SWT_PRIO.SP10:
                    ret = SchalttypClass.en_UsedSchalttyp.PRIO_Sp10;
                    break;

                case TransceiveDefines.SWT_PRIO.EXTRA:
                    ret = SchalttypClass.en_UsedSchalttyp.PRIO_Extra;
                    break;

                case TransceiveDefines.SWT_PRIO.PERM:
                    ret = SchalttypClass.en_UsedSchalttyp.PRIO_Perm;
                    break;

                case TransceiveDefines.SWT_PRIO.NORMAL:
                case TransceiveDefines.SWT_PRIO.EMPTY:
                default:
                    ret = SchalttypClass.en_UsedSchalttyp.Sekunde;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Decodes the Byte Array (Eeprom) to the SWTs
        /// </summary>
        /// <param name="project"></param>
        /// <param name="ReadData"></param>
        /// <param name="StartIndex"></param>
        /// <param name="EndIndex"></param>
        /// <returns></returns>
        public static async Task<List<SchaltzeitStructClass>> DecodeByteArrayToSWTs(UserProject project, byte[] ReadData, int StartIndex, int EndIndex)
        {
            // Chooses the decoding by NFC password alone and ignores the transfer technology. For
            // the record loops, ReadData must hold at least EndIndex bytes, since the last byte
            // read is EndIndex − 1.
            List<SchaltzeitStructClass> SWTs = new List<SchaltzeitStructClass>();

            List<byte> SingleSWT = new List<byte>();

            switch (project.ClockSettings.transferTechnology.NFC_Password)
            {
                case en_NFCPasswords.en_used_SC18_SC1813:
                    // SC18/SC1813 images are read at their fixed offsets, so StartIndex and
                    // EndIndex are ignored.
                    SWTs = DecodeByteArrayToSC1813easySWTs(ReadData);
                    break;

                case en_NFCPasswords.en_used_1261400:
                    // Steps over whole 8-byte records only. With StartIndex 84 and EndIndex 196, i
                    // runs from 84 to 188, which is fourteen records. SingleSWT is cleared and
                    // refilled on each pass.
                    for (int i = StartIndex; i <= EndIndex - 8; i += 8)
                    {
                        SingleSWT.Clear();
                        SingleSWT.Add(ReadData.ElementAt(i));
                        SingleSWT.Add(ReadData.ElementAt(i + 1));
                        SingleSWT.Add(ReadData.ElementAt(i + 2));
                        SingleSWT.Add(ReadData.ElementAt(i + 3));
                        SingleSWT.Add(ReadData.ElementAt(i + 4));
                        SingleSWT.Add(ReadData.ElementAt(i + 5));
                        SingleSWT.Add(ReadData.ElementAt(i + 6));
                        SingleSWT.Add(ReadData.ElementAt(i + 7));

                        SchaltzeitStructClass swt = await DecodeSingleReadSWT(SingleSWT, project);

                        // This layout visits every slot and drops a record only when no channel is
                        // set. DecodeSingleReadSWT produces that when the packed channel is not
                        // below the clock's channel count. An all-255 slot has channel 3, so it is
                        // dropped on clocks with up to three channels.
                        if (swt.Kanal.Any(x => x == true))
                        {
                            SWTs.Add(swt);
                        }
                    }
                    break;

                default:
                    for (int i = StartIndex; i <= EndIndex - 8; i += 8)
                    {
                        SingleSWT.Clear();
                        SingleSWT.Add(ReadData.ElementAt(i));
                        SingleSWT.Add(ReadData.ElementAt(i + 1));
                        SingleSWT.Add(ReadData.ElementAt(i + 2));
                        SingleSWT.Add(ReadData.ElementAt(i + 3));
                        SingleSWT.Add(ReadData.ElementAt(i + 4));
                        SingleSWT.Add(ReadData.ElementAt(i + 5));
                        SingleSWT.Add(ReadData.ElementAt(i + 6));
                        SingleSWT.Add(ReadData.ElementAt(i + 7));

                        // FillDataBuffer packs records contiguously, so the first slot of eight
                        // 255 bytes ends decoding. Records after it are not read.
                        if (SingleSWT.All(x => x == 255))
                        {
                            break;
                        }
                        else
                        {
                            SchaltzeitStructClass swt = await DecodeSingleReadSWT(SingleSWT, project);

                            SWTs.Add(swt);
                        }
                    }
                    break;
            }

            return SWTs;
        }



        /// <summary>
        /// Decodes the single SWT which will be readed from the Clock
        /// </summary>
        /// <param name="ReadSWT">SWT byte list</param>
        /// <param name="userProject">User Project</param>
        /// <param name="index">SWT Index, that starts with 0</param>
        /// <returns>SWT Structure</returns>
        public static Task<SchaltzeitStructClass> DecodeSingleReadSWT(List<byte> ReadSWT, UserProject userProject, int index = 0)
        {
            // Unpacks one 8-byte record starting at index, reversing the packing in
            // FillDataBuffer. SWTDecoderClass then builds the switching time according to the
            // start date type. The work is synchronous, and the result is returned as a completed
            // task.
            byte[] WriteData = ReadSWT.ToArray();
            SchaltzeitStructClass decodedSwtStruct = new SchaltzeitStructClass();
            SchaltzeitStructClass returnSWT = new SchaltzeitStructClass();
            SWTBytes SWT_Bytes = new SWTBytes();
            int channel = 0;

            // Byte 0 gives the type in bits 0–4 and the low prio bits in bits 5–7. For example,
            // 0x63 gives type 3 and low prio bits 3.
            int varTemp = WriteData[index];
            SWT_Bytes.prio = (varTemp & 0xE0) >> 5;
            SWT_Bytes.swt_typ = varTemp & 0x1F;
            index++;

            //PRIO und Channel ist im Byte 2
            varTemp = WriteData[index];
            // Byte 1 completes the prio with its bit 0 as prio bit 3, and gives the flags in bits
            // 3–6 and the channel in bits 1–2. Byte 0 = 0x63 with byte 1 = 0x07 gives prio 3 | 8 =
            // 11 and channel 3.
            SWT_Bytes.einmal = (varTemp & 0x80) >> 7;
            SWT_Bytes.flags = (varTemp & 0x78) >> 3;
            channel = (varTemp & 0x06) >> 1;
            SWT_Bytes.prio = SWT_Bytes.prio | ((varTemp & 0x01) << 3);

            index++;

            // The start time takes 8 bits from byte 2 and bits 8–10 from the low bits of byte 3.
            SWT_Bytes.startTime = WriteData[index];
            index++;

            varTemp = WriteData[index];
            SWT_Bytes.startTime = SWT_Bytes.startTime | ((varTemp & 0x07) << 8);
            // The start date takes bits 0–4 from the top of byte 3 and bits 5–9 from the bottom of
            // byte 4. Byte 3 = 0x60 and byte 4 = 0x09 give 12 + 9 × 32 = 300.
            SWT_Bytes.startDate = (varTemp & 0xF8) >> 3;
            index++;

            varTemp = WriteData[index];
            SWT_Bytes.d_type_start = (varTemp & 0xE0) >> 5;
            SWT_Bytes.startDate = SWT_Bytes.startDate | ((varTemp & 0x1F) << 5);
            index++;

            // Bytes 5–7 are decoded both as a 12-bit pulse, with bits 8–11 from byte 6, and as end
            // time and end date. Which reading is meaningful depends on the record type.
            SWT_Bytes.impuls = WriteData[index];
            SWT_Bytes.endTime = WriteData[index];
            index++;

            varTemp = WriteData[index];
            SWT_Bytes.impuls = SWT_Bytes.impuls | ((varTemp & 0x0F) << 8);
            SWT_Bytes.endTime = SWT_Bytes.endTime | ((varTemp & 0x07) << 8);
            SWT_Bytes.endDate = (varTemp & 0xF8) >> 3;
            index++;

            varTemp = WriteData[index];

            SWT_Bytes.endDate = SWT_Bytes.endDate | ((varTemp & 0x1F) << 5);
            SWT_Bytes.d_type_end = (varTemp & 0xE0) >> 5;

            // The start date type picks the decoder. PLUSORMINUS and unknown types leave a
            // default-constructed SchaltzeitStructClass, which still receives the channel below.
            switch (SWT_Bytes.d_type_start)
            {
                case (int)TransceiveDefines.SWT_DTYPE.EQUAL:
                    decodedSwtStruct = SWTDecoderClass.Decode_DTYP_DOY(SWT_Bytes);
                    break;

                case (int)TransceiveDefines.SWT_DTYPE.YDAY_OSTER:
                    decodedSwtStruct = SWTDecoderClass.Decode_DTYP_EASTER(SWT_Bytes);
                    // Holiday records are tagged Feiertag, because their dates were stored as
                    // Easter offsets.
                    decodedSwtStruct.Sonderfunktion = ClockFunctions.en_Available_Sonderfunktionen.Feiertag;
                    break;

                case (int)TransceiveDefines.SWT_DTYPE.EWTDAY:
                    decodedSwtStruct = SWTDecoderClass.Decode_DTYP_WDAY(SWT_Bytes, userProject.ClockSettings.clockFunctions.Schalttypen);
                    // Weekday-based records carry the weekday mask in startDate, which is expanded
                    // here into seven booleans.
                    decodedSwtStruct.Wochentage = GetUsedWdays(SWT_Bytes.startDate);
                    break;

                case (int)TransceiveDefines.SWT_DTYPE.GEO_TIMEZONES:
                    decodedSwtStruct = SWTDecoderClass.Decode_DTYP_ASTRO_OFFSET(SWT_Bytes);
                    decodedSwtStruct.Wochentage = GetUsedWdays(SWT_Bytes.startDate);
                    // Astro-offset records also take their time straight from startTime.
                    decodedSwtStruct.Schaltzeit = SWT_Bytes.startTime;
                    break;

                case (int)TransceiveDefines.SWT_DTYPE.PLUSORMINUS:
                    break;

                default:
                    break;
            }

            // Builds a channel array of the clock's size with only the decoded channel set. A
            // channel at or beyond ClockSettings.Channels leaves every entry false.
            // DecodeByteArrayToSWTs for en_used_1261400 and ConvertListOfByteSWTsAsync use that to
            // drop the record.
            bool[] channelArray = new bool[userProject.ClockSettings.Channels];
            for (int i = 0; i < channelArray.Length; i++)
            {
                channelArray[i] = false;
                if (i == channel)
                {
                    channelArray[i] = true;
                }
            }

            decodedSwtStruct.Kanal = channelArray;
            // RC clocks get UHRZEIT as their switching type, overriding the decoder's choice.
            if (userProject.ClockSettings.clockFunctions.IsRCClock)
                decodedSwtStruct.Schalttyp = SchalttypClass.en_UsedSchalttyp.UHRZEIT;

            return Task.FromResult(decodedSwtStruct);
        }

        /// <summary>
        /// Decodes the List of Bytes to a SWT
        /// </summary>
        /// <param name="SWT_Bytes">SWT Bytes List</param>
        /// <returns></returns>
        public static SchaltzeitStructClass DecodeSWT(SWTBytes SWT_Bytes)
        {
            // Turns unpacked fields into a switching time with dates. Year-extended records (end
            // date type YEAR) use endTime as the year offset from 2000. Their flag 1 or 2 marks
            // the start half or the stop half of a linked pair, reversing
            // EnCodeSWTForCenturyExtension. Other records are either Easter-relative or plain day
            // indices.
            SchaltzeitStructClass schaltzeit = new SchaltzeitStructClass();
            
            if (SWT_Bytes.d_type_end == (int)TransceiveDefines.SWT_DTYPE.YEAR)
            {
                schaltzeit.YearExtensionForSWT = true;
                // This start date stays for the stop half (case 2); cases 1 and 0 overwrite it.
                schaltzeit.StartDatum = CalcYearDaysToDate(SWT_Bytes.startDate, SWT_Bytes.endTime + 2000);
                switch (SWT_Bytes.flags)
                {
                    case 1:
                        schaltzeit.Schaltzeit = SWT_Bytes.startTime;
                       
                        schaltzeit.StartDatum = CalcYearDaysToDate(SWT_Bytes.startDate, 2000 + SWT_Bytes.endTime);
                        // The century ID sits in the end date shifted left by one, so 10 decodes
                        // to 5, matching the << 1 on the write side.
                        schaltzeit.CenturyID = SWT_Bytes.endDate >> 1;
                        schaltzeit.SWT_Link = 1;
                        schaltzeit.YearExtensionForSWT = true;
                        schaltzeit.Sonderfunktion = ClockFunctions.en_Available_Sonderfunktionen.Jahresverlängerung;
                        break;

                    case 2:
                        schaltzeit.Schaltzeit = SWT_Bytes.startTime;

                        schaltzeit.StopDatum = CalcYearDaysToDate(SWT_Bytes.startDate, 2000 + SWT_Bytes.endTime);
                        schaltzeit.CenturyID = SWT_Bytes.endDate >> 1;
                        schaltzeit.SWT_Link = 2;
                        schaltzeit.YearExtensionForSWT = true;
                        schaltzeit.Sonderfunktion = ClockFunctions.en_Available_Sonderfunktionen.Jahresverlängerung;
                        break;
                    // Flag 0 and unknown flags treat the fields as plain start and stop, with
                    // dates resolved against the default year of CalcYearDaysToDate.
                    case 0:
                    default:
                        schaltzeit.Schaltzeit = SWT_Bytes.startTime;
                        schaltzeit.StartDatum = CalcYearDaysToDate(SWT_Bytes.startDate);
                        schaltzeit.StopZeit = SWT_Bytes.endTime;
                        schaltzeit.StopDatum = CalcYearDaysToDate(SWT_Bytes.endDate);
                        schaltzeit.Sonderfunktion = ClockFunctions.en_Available_Sonderfunktionen.Jahresverlängerung;
                        break;
                }
            }
            else
            {
                if (SWT_Bytes.d_type_start == (int)TransceiveDefines.SWT_DTYPE.YDAY_OSTER)
                {
                    int Day = SWT_Bytes.startDate;

                    // Easter offsets are 10-bit two's complement. If any bit from 9 upward is set,
                    // bits 10–15 are filled in to form a 16-bit negative, which is then negated
                    // into an int. For example, 1022 (0x3FE) becomes 0xFFFE = 65534 and then
                    // -(65535 − 65534 + 1) = -2, which is two days before Easter.
                    if ((Day & 0xFE00) != 0x00)
                    {
                        Day = Day | 0xFC00;
                        Day = (65535 - Day + 1) * -1;
                    }

                    // The offset is applied to Easter Sunday of the current year, so the resulting
                    // dates depend on when the data is decoded.
                    DateTime EasterSunday = Feiertagsfunktionen.GetOsterSonntag(DateTime.Now.Year);
                    EasterSunday = EasterSunday.AddDays(Day);

                    schaltzeit.Schaltzeit = SWT_Bytes.startTime;
                    schaltzeit.StartDatum = EasterSunday;

                    Day = SWT_Bytes.endDate;

                    if ((Day & 0xFE00) != 0x00)
                    {
                        Day = Day | 0xFC00;
                        Day = (65535 - Day + 1) * -1;
                    }

                    EasterSunday = Feiertagsfunktionen.GetOsterSonntag(DateTime.Now.Year);
                    EasterSunday = EasterSunday.AddDays(Day);

                    schaltzeit.StopDatum = EasterSunday;
                    schaltzeit.StopZeit = SWT_Bytes.endTime;
                }
                else
                {
                    // Other records use plain day indices, resolved in the default year of
                    // CalcYearDaysToDate.
                    schaltzeit.Schaltzeit = SWT_Bytes.startTime;
                    schaltzeit.StartDatum = CalcYearDaysToDate(SWT_Bytes.startDate);
                    schaltzeit.StopZeit = SWT_Bytes.endTime;
                    schaltzeit.StopDatum = CalcYearDaysToDate(SWT_Bytes.endDate);
                }
            }

            return schaltzeit;
        }




        /// <summary>
        /// Decodes the SWTs for the SC18_SC1813 from Byte Array
        /// </summary>
        /// <param name="ReadData">Byte Array to decode from</param>
        /// <returns>List of Timeswitches</returns>
        public static List<SchaltzeitStructClass> DecodeByteArrayToSC1813easySWTs(byte[] ReadData)
        {
            // SC18/SC1813 read images hold up to four special times at the fixed offsets 120–125.
            // A single-byte value counts as empty at 255, and a two-byte value counts as empty
            // when its high byte is 240. Each value found becomes an all-weekdays, single-channel
            // Sekunde entry, added in the order evening, evening offset, long, short.
            List<SchaltzeitStructClass> SWTs = new List<SchaltzeitStructClass>();

            //Zeitstempel abends
            if (ReadData[121] != 255)
            {
                SchaltzeitStructClass swtStruct = new SchaltzeitStructClass();
                swtStruct.Kanal = Enumerable.Repeat(true, 1).ToArray();
                swtStruct.Wochentage = new bool[] { true, true, true, true, true, true, true };
                swtStruct.Schaltfunktion = SchaltfunktionClass.en_UsedSchaltfunktion.Abends;
                swtStruct.Schaltzeit = ReadData[121];
                swtStruct.Schalttyp = SchalttypClass.en_UsedSchalttyp.Sekunde;

                SWTs.Add(swtStruct);
            }

            // Two-byte values are little-endian: 0x01 at 125 and 0x23 at 124 give 0x0123.
            if (ReadData[125] != 240)
            {
                SchaltzeitStructClass swtStruct = new SchaltzeitStructClass();
                swtStruct.Kanal = Enumerable.Repeat(true, 1).ToArray();
                swtStruct.Wochentage = new bool[] { true, true, true, true, true, true, true };
                swtStruct.Schaltfunktion = SchaltfunktionClass.en_UsedSchaltfunktion.Abends_Zeitversch;
                swtStruct.Schaltzeit = ReadData[125] << 8;
                swtStruct.Schaltzeit |= ReadData[124];
                swtStruct.Schalttyp = SchalttypClass.en_UsedSchalttyp.Sekunde;

                SWTs.Add(swtStruct);
            }

            if (ReadData[123] != 240)
            {
                SchaltzeitStructClass swtStruct = new SchaltzeitStructClass();
                swtStruct.Kanal = Enumerable.Repeat(true, 1).ToArray();
                swtStruct.Wochentage = new bool[] { true, true, true, true, true, true, true };
                swtStruct.Schaltfunktion = SchaltfunktionClass.en_UsedSchaltfunktion.Uhrzeit_lang;
                swtStruct.Schaltzeit = ReadData[123] << 8;
                swtStruct.Schaltzeit |= ReadData[122];
                swtStruct.Schalttyp = SchalttypClass.en_UsedSchalttyp.Sekunde;

                SWTs.Add(swtStruct);
            }

            if (ReadData[120] != 255)
            {
                SchaltzeitStructClass swtStruct = new SchaltzeitStructClass();
                swtStruct.Kanal = Enumerable.Repeat(true, 1).ToArray();
                swtStruct.Wochentage = new bool[] { true, true, true, true, true, true, true };
                swtStruct.Schaltfunktion = SchaltfunktionClass.en_UsedSchaltfunktion.Uhrzeit_kurz;
                swtStruct.Schaltzeit = ReadData[120];
                swtStruct.Schalttyp = SchalttypClass.en_UsedSchalttyp.Sekunde;

                SWTs.Add(swtStruct);
            }

            return SWTs;
        }

        /// <summary>
        /// Decode and fill the Options for the Clock after Reading to the right Options
        /// </summary>
        /// <param name="project">current Project</param>
        /// <param name="ReadData">Data Buffer which has been readed out of the clock</param>
        /// <returns></returns>
        public static Optionen DecodeEEPROMOptionsNFC(UserProject project, byte[] ReadData)
        {
            // Reads the time zone, position, summer time and, depending on the model, language and
            // RC options from a read image. Each password family has its own byte map in one of
            // the FillEEPROM_StructFrom_* readers. The RC26 branch also writes run time, display
            // light, blocking times and output mode directly into
            // project.ClockSettings.clockOptions.
            Optionen ret = new Optionen();

            EEPROM_struct helperStruct = new EEPROM_struct();

           

            switch (project.ClockSettings.transferTechnology.NFC_Password)
            {
                case en_NFCPasswords.en_used_SC18_SC1813:
                    helperStruct = FillEEPROM_StructFrom_Buffer_SC1813(ReadData);
                    // The ZIP table version stored in the clock is loaded before any lookup,
                    // because the country and ZIP indices refer to that table.
                    PLZKoordinatenDatenbank.LoadPLZTable(helperStruct.PLZTabVersion);
                    ret.PosMethod = (ClockPosMethods.en_PosMethods)helperStruct.PosMethod;
                    if (ret.PosMethod == ClockPosMethods.en_PosMethods.Plz_Land)
                    {
                        ret.ZIPIndex = helperStruct.LAT_Index;

                        // Only the ZIP string of the first matching entry is used. A null result
                        // leaves ZIPString unset.
                        List<PLZKoordinatenDatenbank.PLZKoordinaten> currentPLZ = PLZKoordinatenDatenbank.GetPLZforPLZIndex(ret.ZIPIndex);
                        if (currentPLZ != null)
                        {
                            ret.ZIPString = currentPLZ.ElementAt(0).PLZ;
                        }

                        // ElementAt throws ArgumentOutOfRangeException for a country index beyond
                        // the list, and this branch has no catch around it.
                        ret.Country = PLZKoordinatenDatenbank.CurrentPLZLanderList.ElementAt(helperStruct.CAT_Index);
                    }

                    ret.GMT = helperStruct.GMT_Offset;
                    ret.Latitude = helperStruct.Breite;
                    ret.Longitude = helperStruct.Laenge;
                    ret.SummerTime = (Plugin.Clocks.SummerTimes.en_SummerTimes)helperStruct.SoWi_Regel;
                    break;

                // These passwords fall through into the default branch and are read with the
                // SC18xx byte map.
                case en_NFCPasswords.en_used_28B4_SC18xx:
                case en_NFCPasswords.en_used_000000:
                case en_NFCPasswords.en_used_3CB2_22F5_1810:
                case en_NFCPasswords.en_used_3CB2_2315_1823_1824_1820:
                case en_NFCPasswords.en_used_3CB2_5B7E_1800D_1810D:
                case en_NFCPasswords.en_used_3CB2_5B8A_1851:

                default:
                    helperStruct = FillEEPROM_StructFrom_Buffer_SC18xx(ReadData);
                    // Position data is read only for clocks with the Astro switching type.
                    // Otherwise GMT, coordinates, position method and ZIP keep the values of a
                    // newly created Optionen.
                    if (project.ClockSettings.clockFunctions.Schalttypen.Contains(ClockFunctions.en_Available_Schalttypen.Astro))
                    {
                        PLZKoordinatenDatenbank.LoadPLZTable(helperStruct.PLZTabVersion);
                        ret.GMT = helperStruct.GMT_Offset;
                        ret.Latitude = helperStruct.Breite;
                        ret.Longitude = helperStruct.Laenge;
                        ret.PosMethod = (ClockPosMethods.en_PosMethods)helperStruct.PosMethod;
                        ret.ZIPIndex = helperStruct.LAT_Index;
                        // Lookup failures, such as a country index outside the loaded list, are
                        // swallowed. Country and ZIPString then keep whatever was set before the
                        // failure.
                        try
                        {

                            if (ret.PosMethod == ClockPosMethods.en_PosMethods.Plz_Land)
                            {
                                ret.Country = PLZKoordinatenDatenbank.CurrentPLZLanderList.ElementAt(helperStruct.CAT_Index);

                                List<PLZKoordinatenDatenbank.PLZKoordinaten> currentPLZ = PLZKoordinatenDatenbank.GetPLZforPLZIndex(ret.ZIPIndex);
                                if (currentPLZ != null)
                                {
                                    ret.ZIPString = currentPLZ.ElementAt(0).PLZ;
                                }
                            }
                        }
                        catch
                        {

                        }
                       
                    }
                    // Summer time and language are read whether or not Astro is available.
                    ret.SummerTime = (Plugin.Clocks.SummerTimes.en_SummerTimes)helperStruct.SoWi_Regel;
                    ret.Language = (ClockLanguages.en_Languages)helperStruct.Uhrensprache;
                    break;

                case en_NFCPasswords.en_used_1261400:
                     // The RC26 read map is used here; its offsets are in
                     // FillEEPROM_StructFrom_ReadBuffer_RC26.
                     helperStruct = FillEEPROM_StructFrom_ReadBuffer_RC26(ReadData);

                    if (project.ClockSettings.clockFunctions.Schalttypen.Contains(ClockFunctions.en_Available_Schalttypen.Astro))
                    {
                        PLZKoordinatenDatenbank.LoadPLZTable(helperStruct.PLZTabVersion);
                        ret.GMT = helperStruct.GMT_Offset;
                        ret.Latitude = helperStruct.Breite;
                        ret.Longitude = helperStruct.Laenge;
                        ret.PosMethod = (ClockPosMethods.en_PosMethods)helperStruct.PosMethod;
                        ret.ZIPIndex = helperStruct.LAT_Index;
                        try
                        {

                            if (ret.PosMethod == ClockPosMethods.en_PosMethods.Plz_Land)
                            {
                                ret.Country = PLZKoordinatenDatenbank.CurrentPLZLanderList.ElementAt(helperStruct.CAT_Index);

                                List<PLZKoordinatenDatenbank.PLZKoordinaten> currentPLZ = PLZKoordinatenDatenbank.GetPLZforPLZIndex(ret.ZIPIndex);
                                if (currentPLZ != null)
                                {
                                    ret.ZIPString = currentPLZ.ElementAt(0).PLZ;
                                }
                            }
                        }
                        catch
                        {

                        }

                    }

                    // RC26 clocks report display lighting as available and the language as
                    // Germany, whatever the image holds.
                    ret.DisplaybeleuchtungAvailable = true;
                    ret.DisplaybeleuchtungTime = helperStruct.DisplayLight_Time;
                    ret.SummerTime = (Plugin.Clocks.SummerTimes.en_SummerTimes)helperStruct.SoWi_Regel;
                    ret.Language = ClockLanguages.en_Languages.Germany;

                    // These writes change the caller's project directly, so decoding an RC26 image
                    // also overwrites the project's RC options.
                    project.ClockSettings.clockOptions.AbfahrdauerTime = helperStruct.Runtime_Shutterimpuls;
                    project.ClockSettings.clockOptions.DisplayBeleuchtungTime = helperStruct.DisplayLight_Time;
                    // The blocking times are recombined from hours and minutes, reversing the / 60
                    // and % 60 split in FillDataBuffer: 1 and 30 give 90.
                    project.ClockSettings.clockOptions.SperrzeitAbends = helperStruct.AstroBlocking_Evening_Hours * 60 + helperStruct.AstroBlocking_Evening_Minutes;
                    project.ClockSettings.clockOptions.SperrzeitMorgens = helperStruct.AstroBlocking_Morning_Hours * 60 + helperStruct.AstroBlocking_Morning_Minutes;
                    project.ClockSettings.clockOptions.RCOutputMode = (Plugin.Clocks.RCOutputModeClass.en_OutputModes)helperStruct.Jalousie_Rollladen;

                    break;
            }

            return ret;
        }


        /// <summary>
        /// Decodes a flat byte list in steps of 8. The count must be a multiple of 8, because
        /// GetRange throws ArgumentException for a shorter tail. Records with no channel set are
        /// dropped, and, unlike the default loop of DecodeByteArrayToSWTs, an all-255 record does
        /// not stop the scan.
        /// </summary>
        public static async Task<List<SchaltzeitStructClass>> ConvertListOfByteSWTsAsync(List<byte> SWTsToConvert, UserProject userProject)
        {
            List<SchaltzeitStructClass> ListOfSWTs = new List<SchaltzeitStructClass>();

            for (int i = 0; i < SWTsToConvert.Count(); i += 8)
            {
                List<byte> SingleSWT = SWTsToConvert.GetRange(i, 8);

                SchaltzeitStructClass swt = await DecodeSingleReadSWT(SingleSWT, userProject, 0);

                if (swt.Kanal.Any(x => x == true))
                {
                    ListOfSWTs.Add(swt);
                }
            }

            return ListOfSWTs;
        }


        /// <summary>
        /// Calculates the DOY into YDAY
        /// </summary>
        /// <param name="SchaltzeitDate"></param>
        /// <returns>returns the day of the year</returns>
        private static int GetDayOfYear(DateTime SchaltzeitDate)
        {
            // Numbers days as in a leap year, so a given index names the same date in every year.
            // In common years every date after February moves up by one, leaving 60 free for 29
            // February. For example, 1 March 2021 gives 61, the same as 1 March 2020.
            if (DateTime.IsLeapYear(SchaltzeitDate.Year))
            {
                return SchaltzeitDate.DayOfYear;
            }

            //  +1 if we are not in a leap year and the selected date is later than February 28.
            if (SchaltzeitDate.Month > 2)
            {
                return SchaltzeitDate.DayOfYear + 1;
            }

            return SchaltzeitDate.DayOfYear;
        }

        /// <summary>
        /// Calculates the day of year (counted as in a leap year) and the date type for the start or end of a SWT
        /// </summary>
        /// <param name="schaltzeitStruct"></param>
        /// <param name="Datum"></param>
        /// <returns></returns>
        public static TranscieveConverter.SWTDateTimeResult CalcDayOfYear_And_dTypStartEnd(SchaltzeitStructClass schaltzeitStruct, DateTime Datum)
        {
            TranscieveConverter.SWTDateTimeResult ret = new TranscieveConverter.SWTDateTimeResult();
            // Zero-based index: 1 January gives 0, and 31 December gives 365 in any year.
            ret.dayOfYear = GetDayOfYear(Datum) - 1;

            //this only happens for values of SWT-COM where the user could choose weather it should be Easter or a Datum - causes problems if true
            if (schaltzeitStruct.Sonderfunktion == ClockFunctions.en_Available_Sonderfunktionen.Feiertag)
            {
                // Holiday entries instead store the day difference to Easter Sunday, possibly
                // negative, with date type YDAY_OSTER. The packer keeps the low 10 bits.
                ret.dayOfYear = Feiertagsfunktionen.GetDaysBetweenUserDateAndEasterSunday(Datum);
                ret.d_type_start_end = (int)TransceiveDefines.SWT_DTYPE.YDAY_OSTER;
            }
            else
            {
                ret.d_type_start_end = (int)TransceiveDefines.SWT_DTYPE.EQUAL;
            }

            return ret;
        }

        /// <summary>
        /// Calculates the days in year back to the current year which is used in the clock
        /// </summary>
        /// <param name="Days">DOYs to Convert</param>
        /// <returns>retruns DateTime</returns>
        public static DateTime CalcYearDaysToDate(int Days, int year = 2020)
        {
            // Reverses the leap-year day index, with Days counted from 1 January of the given
            // year. In a common year, an index that lands after February moves back one day. In
            // 2021 index 60 gives 1 March, and index 59, the 29 February slot, gives 28 February.
            // The default year 2020 is a leap year and needs no shift.
            DateTime ret = new DateTime(year, 1, 1);

            if (!DateTime.IsLeapYear(ret.Year))
            {
                //the clock counts the days as in a leap year
                if (ret.AddDays(Days).Month > 2)
                {
                    Days--;
                }
            }

            ret = ret.AddDays(Days);

            return ret;
        }

        /// <summary>
        /// Gets the used W-Days from a Binary as int and returns a boolean array for the week days
        /// </summary>
        /// <param name="wday_mask">Weekday Mask</param>
        /// <returns>Returns the specific weekday as Bool field</returns>
        public static bool[] GetUsedWdays(int wday_mask)
        {
            // Bit i of the mask becomes element i of the result, and bits above 6 are ignored. For
            // example, 0x41 sets elements 0 and 6.
            int[] wochentag = new int[7];

            wochentag[0] = (wday_mask >> 0) & 0x01;
            wochentag[1] = (wday_mask >> 1) & 0x01;
            wochentag[2] = (wday_mask >> 2) & 0x01;
            wochentag[3] = (wday_mask >> 3) & 0x01;
            wochentag[4] = (wday_mask >> 4) & 0x01;
            wochentag[5] = (wday_mask >> 5) & 0x01;
            wochentag[6] = (wday_mask >> 6) & 0x01;

            bool[] usedWDays = new bool[] { false, false, false, false, false, false, false };

            for (int i = 0; i < wochentag.Length; i++)
            {
                if (wochentag[i] == 0)
                {
                    usedWDays[i] = false;
                }
                else
                {
                    usedWDays[i] = true;
                }
            }

            return usedWDays;
        }

        /// <summary>
        /// This Struct is a helper struct to transfere the EEprom bytes to the options
        /// </summary>
        public struct EEPROM_struct
        {
            /// <summary>
            /// Holds option values decoded by the FillEEPROM_StructFrom_* readers; any field a
            /// reader does not set stays 0. PinCode keeps only bit 0 of its byte.
            /// </summary>
            public int PinCode;
            public int PLZTabVersion;
            public int UhrensprachVersion;
            public int PosMethod;
            public int CMD_Request;
            public int CMD_No;
            public int Command;
            public int Uhrensprache;
            /// <summary>
            /// Signed time-zone offset, read through an sbyte, so 253 becomes -3.
            /// </summary>
            public double GMT_Offset;
            public int CAT_Index;
            /// <summary>
            /// ZIP index, already incremented by one on read to undo the minus one applied when
            /// writing.
            /// </summary>
            public int LAT_Index;
            public int SoWi_Regel;
            /// <summary>
            /// Signed latitude and longitude. The readers map Breite bytes above 90 to negatives.
            /// The SC18xx and SC1813 readers read Laenge as a 16-bit signed value; the RC26 reader
            /// reads it as one unsigned byte.
            /// </summary>
            public int Breite;
            public int Laenge;
            public int Checksumme_Clockoptions;

            /// <summary>
            /// RC options split the way the clock stores them. DecodeEEPROMOptionsNFC recombines
            /// each blocking time as hours * 60 + minutes.
            /// </summary>
            public int AstroBlocking_Morning_Hours;
            public int AstroBlocking_Morning_Minutes;
            public int AstroBlocking_Evening_Hours;
            public int AstroBlocking_Evening_Minutes;

            public int Runtime_Shutterimpuls;
            public int Returnimpuls;
            public int Jalousie_Rollladen;
            public int DisplayLight_Time;
        }

        /// <summary>
        /// Convert the EEprom byte buffer into the EEProm struct
        /// </summary>
        /// <param name="Databuffer">Byte array of size 256</param>
        /// <returns>EEprom struct</returns>
        public static EEPROM_struct FillEEPROM_StructFrom_Buffer_SC18xx(byte[] Databuffer)
        {
            // SC18xx read map. It reads the ZIP table version at 4, language version at 5, pin
            // flag at 6 and command bytes at 8–11. Position data follows: method at 48, language
            // at 49, GMT at 52, country at 53, ZIP index at 54–55, summer rule at 56, latitude at
            // 57, longitude at 58–59, checksum at 60–61. The buffer therefore needs at least 62
            // bytes.
            EEPROM_struct EEPROM_Data = new EEPROM_struct();

            EEPROM_Data.PLZTabVersion = Databuffer[4];
            EEPROM_Data.UhrensprachVersion = Databuffer[5];

            EEPROM_Data.CMD_Request = Databuffer[8];
            EEPROM_Data.CMD_No = Databuffer[9];
            EEPROM_Data.Command = (Databuffer[11] << 8) | Databuffer[10];

            EEPROM_Data.PinCode = Databuffer[6] & 0x01;
            EEPROM_Data.PosMethod = Databuffer[48] & 0x01;
            EEPROM_Data.Uhrensprache = Databuffer[49];
            // Signed byte read, so 0xFE gives -2.0.
            EEPROM_Data.GMT_Offset = Convert.ToDouble((sbyte)Databuffer[52]);

            EEPROM_Data.CAT_Index = Databuffer[53];
            EEPROM_Data.LAT_Index = (Databuffer[55] << 8) | Databuffer[54];
            // A stored 299 becomes ZIP index 300.
            EEPROM_Data.LAT_Index++;
            EEPROM_Data.SoWi_Regel = Databuffer[56];
            EEPROM_Data.Breite = Databuffer[57];
            // Bytes above 90 are taken as negative latitudes: 246 gives 246 − 256 = -10.
            EEPROM_Data.Breite = EEPROM_Data.Breite > 90 ? EEPROM_Data.Breite - 256 : EEPROM_Data.Breite;

            // The short cast sign-extends the 16-bit longitude: 0xFF at 59 and 0xFB at 58 give -5.
            EEPROM_Data.Laenge = (short)((Databuffer[59] << 8) | Databuffer[58]);

            EEPROM_Data.Checksumme_Clockoptions = (Databuffer[61] << 8) | Databuffer[60];

            return EEPROM_Data;
        }

        /// <summary>
        /// SC1813 read map, with the position method at 112, country at 113, ZIP index at 114–115,
        /// GMT at 116, summer rule at 117, latitude at 136, longitude at 137–138 and checksum at
        /// 140–141. Language and its version are fixed at 0. The buffer needs at least 142 bytes.
        /// </summary>
        public static EEPROM_struct FillEEPROM_StructFrom_Buffer_SC1813(byte[] Databuffer)
        {
            EEPROM_struct EEPROM_Data = new EEPROM_struct();

            EEPROM_Data.PLZTabVersion = Databuffer[111];
            EEPROM_Data.UhrensprachVersion = 0;

            EEPROM_Data.CMD_Request = Databuffer[64];
            EEPROM_Data.CMD_No = Databuffer[65];
            EEPROM_Data.Command = (Databuffer[67] << 8) | Databuffer[66];

            EEPROM_Data.PinCode = Databuffer[128] & 0x01;
            EEPROM_Data.PosMethod = Databuffer[112] & 0x01;
            EEPROM_Data.Uhrensprache = 0;
            EEPROM_Data.GMT_Offset = (sbyte)Databuffer[116];

            EEPROM_Data.CAT_Index = Databuffer[113];
            EEPROM_Data.LAT_Index = (Databuffer[115] << 8) | Databuffer[114];
            EEPROM_Data.LAT_Index++;
            EEPROM_Data.SoWi_Regel = Databuffer[117];
            EEPROM_Data.Breite = Databuffer[136];
            EEPROM_Data.Breite = EEPROM_Data.Breite > 90 ? EEPROM_Data.Breite - 256 : EEPROM_Data.Breite;

            EEPROM_Data.Laenge = (short)((Databuffer[138] << 8) | Databuffer[137]);

            EEPROM_Data.Checksumme_Clockoptions = (Databuffer[141] << 8) | Databuffer[140];

            return EEPROM_Data;
        }

        /// <summary>
        /// RC26 read map. Bytes 37–38 feed both the ZIP index and the coordinates, and which values
        /// are meaningful follows PosMethod. Blocking times, run time, return pulse, output mode
        /// and display light come from 44–50, and the pin flag from 56. The buffer needs at least
        /// 57 bytes.
        /// </summary>
        public static EEPROM_struct FillEEPROM_StructFrom_ReadBuffer_RC26(byte[] Databuffer)
        {
            EEPROM_struct EEPROM_Data = new EEPROM_struct();

            EEPROM_Data.PLZTabVersion = Databuffer[55];
            EEPROM_Data.UhrensprachVersion = Databuffer[54];

            EEPROM_Data.Command = Databuffer[0];

            EEPROM_Data.PinCode = Databuffer[56] & 0x01;
            EEPROM_Data.PosMethod = Databuffer[32];
            EEPROM_Data.GMT_Offset = (sbyte)Databuffer[36];

            EEPROM_Data.CAT_Index = Databuffer[33];
            EEPROM_Data.LAT_Index = (Databuffer[38] << 8) | Databuffer[37];
            EEPROM_Data.LAT_Index++;
            EEPROM_Data.SoWi_Regel = Databuffer[41];
            EEPROM_Data.Breite = Databuffer[37];
            EEPROM_Data.Breite = EEPROM_Data.Breite > 90 ? EEPROM_Data.Breite - 256 : EEPROM_Data.Breite;

            EEPROM_Data.Laenge = Databuffer[38];

            EEPROM_Data.AstroBlocking_Morning_Hours = Databuffer[44];
            EEPROM_Data.AstroBlocking_Morning_Minutes = Databuffer[45];
            EEPROM_Data.AstroBlocking_Evening_Hours = Databuffer[46];
            EEPROM_Data.AstroBlocking_Evening_Minutes = Databuffer[47];

            EEPROM_Data.Runtime_Shutterimpuls = Databuffer[48];

            // Byte 49 is split the way FillDataBuffer packs it: bits 0–6 hold the return pulse and
            // bit 7 the output mode, so 148 gives 20 and 1.
            EEPROM_Data.Returnimpuls = Databuffer[49] & 0x7F;
            EEPROM_Data.Jalousie_Rollladen = (Databuffer[49] & 0x80) >> 7;

            // The display time is stored in tens, so 12 gives 120.
            EEPROM_Data.DisplayLight_Time = Databuffer[50] * 10;

            return EEPROM_Data;
        }

        /// <summary>
        /// Unpacked form of one 8-byte record. Bit widths in the record: type 5, prio 4, start and
        /// end time 11 each, start and end date 10 each, date types 3, flags 4 and once-flag 1. The
        /// pulse takes 12 bits when read.
        /// </summary>
        public class SWTBytes
        {
            public int swt_typ { get; set; }
            public int prio { get; set; }
            public int impuls { get; set; }
            public int startTime { get; set; }
            public int endTime { get; set; }
            public int startDate { get; set; }
            public int endDate { get; set; }
            public int d_type_start { get; set; }
            public int d_type_end { get; set; }
            public int flags { get; set; }
            public int einmal { get; set; }
            public int link { get; set; }


            /// <summary>
            /// Sets every field except flags, einmal and link to 255.
            /// </summary>
            public void DeactivateSWT()
            {
                this.swt_typ = 255;
                this.prio = 255;
                this.impuls = 255;
                this.startTime = 255;
                this.endTime = 255;
                this.startDate = 255;
                this.endDate = 255;
                this.d_type_start = 255;
                this.d_type_end = 255;
            }

            /// <summary>
            /// Zeroes every field except link, between records.
            /// </summary>
            public void ResetSWTBytes()
            {
                this.swt_typ = 0;
                this.prio = 0;
                this.impuls = 0;
                this.startTime = 0;
                this.endTime = 0;
                this.startDate = 0;
                this.endDate = 0;
                this.d_type_start = 0;
                this.d_type_end = 0;
                this.flags = 0;
                this.einmal = 0;
            }
        }

        /// <summary>
        /// Holds a zero-based leap-year day index or an Easter offset, plus the date type that says
        /// which of the two it is.
        /// </summary>
        public struct SWTDateTimeResult
        {
            public int dayOfYear;
            public int d_type_start_end;
        }


        /// <summary>
        /// Encodes a year-extended switching time. SWT_Link 1 encodes the start half from
        /// StartDatum and Schaltzeit with flag 1. SWT_Link 2 encodes the stop half from StopDatum
        /// and StopZeit with flag 2. Any other link encodes the start without a flag. In every case
        /// endTime holds the year minus 2000 (2031 becomes 31), and d_type_end is 6.
        /// </summary>
        private static SWTBytes EnCodeSWTForCenturyExtension(SchaltzeitStructClass SWT)
        {
            SWTBytes ret = new SWTBytes();
            SWTDateTimeResult SWTDataTimeRetStart = new SWTDateTimeResult();

            // The century ID is shifted left by one into the end date, leaving bit 0 clear. A
            // value of -1 stores 0. ID 5 gives 10, which DecodeSWT shifts back.
            ret.endDate = SWT.CenturyID == -1 ? 0 : SWT.CenturyID << 1;


            if (SWT.SWT_Link == 1)
            {
                ret.flags |= 1;
                ret.startTime = SWT.Schaltzeit;
                SWTDataTimeRetStart = CalcDayOfYear_And_dTypStartEnd(SWT, SWT.StartDatum);
                ret.d_type_start = SWTDataTimeRetStart.d_type_start_end;
                ret.startDate = SWTDataTimeRetStart.dayOfYear;
                ret.endTime = (SWT.StartDatum.Year) - 2000;
            }
            else if (SWT.SWT_Link == 2)
            {
                ret.flags |= 2;
                ret.startTime = SWT.StopZeit;
                SWTDataTimeRetStart = CalcDayOfYear_And_dTypStartEnd(SWT, SWT.StopDatum);
                ret.d_type_start = SWTDataTimeRetStart.d_type_start_end;
                ret.startDate = SWTDataTimeRetStart.dayOfYear;
                ret.endTime = (SWT.StopDatum.Year) -2000;
            }
            else
            {
                ret.startTime = SWT.Schaltzeit;
                SWTDataTimeRetStart = CalcDayOfYear_And_dTypStartEnd(SWT, SWT.StartDatum);
                ret.d_type_start = SWTDataTimeRetStart.d_type_start_end;
                ret.startDate = SWTDataTimeRetStart.dayOfYear;
                ret.endTime = (SWT.StartDatum.Year) -2000;
              
            }

            ret.d_type_end = 6;

            return ret;
        }


        /// <summary>
        /// Turns 8-byte climate records into seven weekday entries. Each record holds a request
        /// type in byte 0, a 16-bit time in bytes 4–5 and a weekday bit in byte 6. Consecutive
        /// records for one weekday fill morning on, morning off, evening on and evening off in that
        /// order; a fifth record for the same day is ignored. A list whose length is not a multiple
        /// of 8 returns the seven entries untouched.
        /// </summary>
        public static List< Save_n_carry.Models.ClimateHelper.ClimateListStructClass> DecodeClimateSWT(List<byte> ReadData)
        {
            List<Save_n_carry.Models.ClimateHelper.ClimateListStructClass> returnList = new List<Save_n_carry.Models.ClimateHelper.ClimateListStructClass>();

            for (int i = 0; i < 7; i++)
            {
                returnList.Add(new Save_n_carry.Models.ClimateHelper.ClimateListStructClass
                {
                    enWeekday = (Save_n_carry.Models.ClimateHelper.ClimateListStructClass.ClimateWeekdays)i
                });
            }

            // iWeekdayHelper remembers the weekday of the previous record, and iWeekdayHelper2
            // counts how many of that day's four slots are filled. weekday points at the entry
            // being filled.
            int iWeekdayHelper = -1;
            int iWeekdayHelper2 = 0;
            Save_n_carry.Models.ClimateHelper.ClimateListStructClass weekday = new Save_n_carry.Models.ClimateHelper.ClimateListStructClass();

            if (ReadData.Count() % 8 == 0)
            {
                for (int i = 0; i < ReadData.Count(); i+=8)
                {
                    // int.MaxValue marks "no time", the same marker EncodeClimateSWT checks for.
                    int iSWTTime = int.MaxValue;

                    // Only request type 0 keeps the marker. DecodeReqType returns 0 for
                    // en_NoneEmpty and 1, 2 or -1 for any other byte, so all of those read a time.
                    if (DecodeReqType(ReadData.ElementAt(i)) != 0)
                    {
                        // BitConverter reads the time in the platform's byte order, matching
                        // BitConverter.GetBytes in EncodeClimateSWT.
                        iSWTTime = BitConverter.ToInt16(ReadData.GetRange(i+4, 2).ToArray(), 0);
                    }

                    byte weekday_Data = ReadData.ElementAt(i + 6);

                    int Weekday = GetWeekdayIndex(weekday_Data);

                    // A new weekday starts a new group, and its first record is the morning on
                    // time. If the same weekday appears again after another day, its slots are
                    // filled again from the start.
                    if (iWeekdayHelper != Weekday)
                    {
                        iWeekdayHelper = Weekday;
                        iWeekdayHelper2 = 0;

                        // Find compares the enum value cast to int, so the index 0–6 from
                        // GetWeekdayIndex selects the matching pre-created entry.
                        weekday = returnList.Find(day => (int)day.enWeekday == Weekday);
                        if (weekday != null)
                        {
                            weekday.iOnTimeMorning = iSWTTime;
                            iWeekdayHelper2++;
                        }
                    }
                    else
                    {
                        switch (iWeekdayHelper2)
                        {
                            case 1:
                                weekday.iOffTimeMorning = iSWTTime;
                                break;
                            case 2:
                                weekday.iOnTimeEvening = iSWTTime;
                                break;
                            case 3:
                                weekday.iOffTimeEvening = iSWTTime;
                                break;
                        }

                        iWeekdayHelper2++;
                    }
                }
            }

            return returnList;
        }

        public static List<byte> EncodeClimateSWT(List<Models.ClimateHelper.ClimateListStructClass> SWTs, Models.ClimateHelper.ClimateModesClass.ClimateModes currentClimateMode)
        {
            // Writes four 8-byte records per weekday entry, in the order morning on, morning off,
            // evening on, evening off, so each entry adds 32 bytes. Each record is request type,
            // 0, data type, 0, two time bytes, the weekday bit and 0. A time of int.MaxValue
            // writes an empty record.
            List<byte> result = new List<byte>();

            foreach (Models.ClimateHelper.ClimateListStructClass swt in SWTs)
            {
                byte weekday = 0;

                byte Req_Type = 0;
                short SWT_Time = 0;
                byte Data_Type = 0;

                // The weekday bit comes from the enum value: value 2 gives 1 << 2 = 4, which
                // GetWeekdayIndex maps back to 2.
                weekday = (byte)((1 << (int)swt.enWeekday) & 0xFF);

                for (int i = 0; i < 4; i++)
                {
                    switch (i)
                    {
                        case 0:
                            if (swt.iOnTimeMorning != int.MaxValue)
                            {
                                // Temperature mode writes comfort for on and eco for off; humidity
                                // mode writes rh_On and rh_Off.
                                if(currentClimateMode == Models.ClimateHelper.ClimateModesClass.ClimateModes.en_Temperature)
                                {
                                    TempSWTDataOn(swt.iOnTimeMorning, out Req_Type, out SWT_Time, out Data_Type);
                                }
                                else if (currentClimateMode == Models.ClimateHelper.ClimateModesClass.ClimateModes.en_Humidity)
                                {
                                    RhSWTDataOn(swt.iOnTimeMorning, out Req_Type, out SWT_Time, out Data_Type);
                                }
                            }
                            else
                            {
                                EmptySWT(out Req_Type, out SWT_Time, out Data_Type);
                            }
                            break;
                        case 1:
                            if (swt.iOffTimeMorning != int.MaxValue)
                            {
                                if (currentClimateMode == Models.ClimateHelper.ClimateModesClass.ClimateModes.en_Temperature)
                                {
                                    TempSWTDataOff(swt.iOffTimeMorning, out Req_Type, out SWT_Time, out Data_Type);
                                }
                                else if (currentClimateMode == Models.ClimateHelper.ClimateModesClass.ClimateModes.en_Humidity)
                                {
                                    RhSWTDataOff(swt.iOffTimeMorning, out Req_Type, out SWT_Time, out Data_Type);
                                }
                            }
                            else
                            {
                                EmptySWT(out Req_Type, out SWT_Time, out Data_Type);
                            }
                            break;
                        case 2:
                            if (swt.iOnTimeEvening != int.MaxValue)
                            {
                                if (currentClimateMode == Models.ClimateHelper.ClimateModesClass.ClimateModes.en_Temperature)
                                {
                                    TempSWTDataOn(swt.iOnTimeEvening, out Req_Type, out SWT_Time, out Data_Type);
                                }
                                else if (currentClimateMode == Models.ClimateHelper.ClimateModesClass.ClimateModes.en_Humidity)
                                {
                                    RhSWTDataOn(swt.iOnTimeEvening, out Req_Type, out SWT_Time, out Data_Type);
                                }
                            }
                            else
                            {
                                EmptySWT(out Req_Type, out SWT_Time, out Data_Type);
                            }
                            break;
                        case 3:
                            if (swt.iOffTimeEvening != int.MaxValue)
                            {
                                if (currentClimateMode == Models.ClimateHelper.ClimateModesClass.ClimateModes.en_Temperature)
                                {
                                    TempSWTDataOff(swt.iOffTimeEvening, out Req_Type, out SWT_Time, out Data_Type);
                                }
                                else if (currentClimateMode == Models.ClimateHelper.ClimateModesClass.ClimateModes.en_Humidity)
                                {
                                    RhSWTDataOff(swt.iOffTimeEvening, out Req_Type, out SWT_Time, out Data_Type);
                                }
                            }
                            else
                            {
                                EmptySWT(out Req_Type, out SWT_Time, out Data_Type);
                            }
                            break;
                    }

                    result.Add(Req_Type);
                    result.Add(0x00);
                    result.Add(Data_Type);
                    result.Add(0x00);
                    // BitConverter.GetBytes on a short yields exactly two bytes, in the platform's
                    // byte order.
                    BitConverter.GetBytes(SWT_Time).ToList().ForEach(time => result.Add(time));
                    result.Add(weekday);
                    result.Add(0x00);
                }
            }


            return result;
        }


        /// <summary>
        /// An empty record uses request type en_NoneEmpty, with time and data type 0.
        /// </summary>
        private static void EmptySWT(out byte ReqType, out short SWTTime, out byte DataType)
        {
            ReqType = (int)Models.Converter.TranscieveConverter.ClimateRequestTypes.en_NoneEmpty;
            SWTTime = 0;
            DataType = 0;
        }
        private static void TempSWTDataOn(int swtTime, out byte ReqType, out short SWTTime, out byte DataType)
        {
            ReqType = (int)Models.Converter.TranscieveConverter.ClimateRequestTypes.en_Comfort;
            SetTimeAndDataType(swtTime, out SWTTime, out DataType);
        }
        private static void TempSWTDataOff(int swtTime, out byte ReqType, out short SWTTime, out byte DataType)
        {
            ReqType = (int)Models.Converter.TranscieveConverter.ClimateRequestTypes.en_Eco;
            SetTimeAndDataType(swtTime, out SWTTime, out DataType);
        }
        private static void RhSWTDataOn(int swtTime, out byte ReqType, out short SWTTime, out byte DataType)
        {
            ReqType = (int)Models.Converter.TranscieveConverter.ClimateRequestTypes.en_rh_On;
            SetTimeAndDataType(swtTime, out SWTTime, out DataType);
        }
        private static void RhSWTDataOff(int swtTime, out byte ReqType, out short SWTTime, out byte DataType)
        {
            ReqType = (int)Models.Converter.TranscieveConverter.ClimateRequestTypes.en_rh_Off;
            SetTimeAndDataType(swtTime, out SWTTime, out DataType);
        }

        /// <summary>
        /// The short cast cuts the int time to 16 bits, so it must lie within -32768 to 32767.
        /// </summary>
        private static void SetTimeAndDataType(int swtTime, out short SWTTime, out byte DataType)
        {
            SWTTime = (short)swtTime;
            DataType = 1; //always 1
        }


        /// <summary>
        /// Turns a single-bit weekday mask into an index 0–6, so 1 gives 0 and 64 gives 6. Zero, or
        /// a mask with several bits set, gives 0.
        /// </summary>
        private static int GetWeekdayIndex(int Weekday)
        {
            int iWeekday = 0;

            switch (Weekday)
            {
                case 1: //Mon,
                    iWeekday = 0;
                    break;
                case 2: //Tues,
                    iWeekday = 1;
                    break;
                case 4:  //Wed,
                    iWeekday = 2;
                    break;
                case 8: //Thurs,
                    iWeekday = 3;
                    break;
                case 16: //Fri,
                    iWeekday = 4;
                    break;
                case 32://Sat,
                    iWeekday =5;
                    break;
                case 64://Sun,
                    iWeekday = 6;
                    break;
            }

            return iWeekday;
        }

        /// <summary>
        /// Returns the byte itself for 0, 1 and 2 and -1 for anything else. Because en_rh_Off and
        /// en_rh_On share the values 1 and 2, humidity records pass as well.
        /// </summary>
        private static int DecodeReqType(byte data)
        {
            int retValue = 0;

            ClimateRequestTypes enDataEnum = (ClimateRequestTypes)data;

            switch (enDataEnum)
            {
                case ClimateRequestTypes.en_NoneEmpty:
                case ClimateRequestTypes.en_Comfort:
                case ClimateRequestTypes.en_Eco:
                    retValue = data;
                    break;
                default:
                    retValue = -1;
                    break;
            }

            return retValue;
        }

        /// <summary>
        /// Climate request bytes. The humidity values reuse the numbers of the temperature ones:
        /// en_rh_Off = 1 = en_Comfort and en_rh_On = 2 = en_Eco. A byte's meaning therefore depends
        /// on the climate mode, and "on" is written as 2 for humidity but as 1 for temperature.
        /// </summary>
        public enum ClimateRequestTypes
        {
            en_NoneEmpty = 0x00,

            en_Comfort = 0x01,
            en_Eco = 0x02,

            en_rh_Off = 1,
            en_rh_On = 2,
        }


    }
}
