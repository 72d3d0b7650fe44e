/*
 * Helpers for the NFC layer: this class turns a numeric clock password into the four bytes sent to
 * the clock, concatenates byte arrays, and maps error codes from the NFC data transfer library to
 * readable messages. ConvertIntPasswordToHexBytes pads the number to eight digits, cuts it into
 * two four-character halves, parses each half with ConvertStringToHexBytes, and joins the two
 * results with Combine. All members are static and keep no state, so they can be called in any
 * order.
 */
using System;

namespace Save_n_carry.Models.NFC
{   
    //This class contains helper functions that are needed to determine NFC ERROR CODES, convert NFC data to hex bytes, pasword to hex bytes etc etc...
    public static class Helper
    {
        /// <summary>
        /// Reads the first four characters as two hex pairs and returns two bytes, first pair
        /// first. For example "12AB" gives 0x12, 0xAB, and "1234" gives 0x12, 0x34. Fewer than four
        /// characters (after spaces are removed) throws IndexOutOfRangeException, and characters
        /// after the fourth are ignored.
        /// </summary>
        public static byte[] ConvertStringToHexBytes(string StringToConvert)
        {
            // Uppercasing lets 'a' to 'f' match the uppercase table below.
            StringToConvert = StringToConvert.ToUpper();
            // Spaces are removed first, so "12 34" parses the same as "1234".
            StringToConvert = StringToConvert.Replace(" ",""); 
            char[] PasswordCharArray = StringToConvert.ToCharArray();
            char[] Hex = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};
            int ConvertedValue = 0;
            byte[] ToReturn = new byte[2];

          
            // Characters 0 and 1 make the first byte: the first is the high nibble and the second
            // is the low nibble.
            for (int i = 0; i <= 1; i++)
            {
                for (int ii = 0; ii <= 15; ii++)
                {
                    // A character that is not 0-9 or A-F matches nothing and adds 0 to the byte,
                    // so no exception is thrown for it.
                    if (PasswordCharArray[i] == Hex[ii])
                    {
                        if (i == 1)
                        {
                            ConvertedValue += ii;
                            // Setting ii to 15 makes the inner loop stop after this match.
                            ii = 15;
                        }
                        else if (i == 0)
                        {
                            // Multiplying by 16 puts this digit in the high nibble, so '1' then
                            // 'B' gives 16 + 11 = 27 (0x1B).
                            ConvertedValue += ii * 16;
                            ii = 15;
                        }
                    }
                }
            }
            // The sum is at most 15 * 16 + 15 = 255, so the cast to byte cannot lose bits.
            ToReturn[0] = (byte)ConvertedValue;
            // The running value must be reset here, or the second byte would include the first
            // byte's value.
            ConvertedValue = 0;


            // Characters 2 and 3 make the second byte in the same way.
            for (int i = 2; i <= 3; i++)
            {
                for (int ii = 0; ii <= 15; ii++)
                {
                    if (PasswordCharArray[i] == Hex[ii])
                    {
                        if (i == 3)
                        {
                            ConvertedValue += ii;
                            ii = 15;
                        }
                        else if (i == 2)
                        {
                            ConvertedValue += ii * 16;
                            ii = 15;
                        }
                    }
                }
            }
            ToReturn[1] = (byte)ConvertedValue;
            return ToReturn;
        }


        /// <summary>
        /// Takes the error code from the NFC data transfer library and converts it to a user readable message.
        /// </summary>
        public static string ConvertNFCErrorCodeToString(Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode Code)
        {
            string Resultstring = string.Empty;
            // Each known code gets its own message, and the returned text is meant for the user.
            switch (Code)
            {
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.No_Error:
                    Resultstring = "No error";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_WRITING_MULTIPLE_PAGES:
                    Resultstring = "Error writing multiple pages";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_WRITING_SINGLE_PAGE:
                    Resultstring = "Error wrting single page";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_READING_MULTIPLE_PAGES:
                    Resultstring = "Error reading multiple pages";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_READING_SINGLE_PAGE:
                    Resultstring = "Error reading single page";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_READING_SWT:
                    Resultstring = "Error reading SWT";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_READING_SUMMERTIME:
                    Resultstring = "Error reading Summertime";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_READING_TIMEDATE:
                    Resultstring = "Error reading Timedate";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_READING_POSITION:
                    Resultstring = "Error reading position";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_READING_LANGUAGE:
                    Resultstring = "Error reading language";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_READING_LANGUAGE_VERSION:
                    Resultstring = "Error reading langugae version";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_READING_POSITION_VERSION:
                    Resultstring = "Error reading position version";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_WRITING_SWT:
                    Resultstring = "Error writing SWT";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_WRITING_SUMMERTIME:
                    Resultstring = "Error writing summertime";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_WRITING_TIMEDATE:
                    Resultstring = "Error writing Timedate";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_WRITING_POSITION:
                    Resultstring = "Error writing position";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_WRITING_LANGUAGUE:
                    Resultstring = "Error writing lanuage";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.CONNECTION_ERROR:
                    Resultstring = "Connections error";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_READING_SETTINGS:
                    Resultstring = "Error reading settings";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_WRITING_SWT_CHECKSUM:
                    Resultstring = "Error writing SWT checkum";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_WRITING_SETTINGS:
                    Resultstring = "Error writing settings";
                    break;
                case Plugin.NFCDataTransfer.Shared.ChangeEventEnums.en_ErrorCode.ERROR_INVALID_COMMAND:
                    Resultstring = "Error writing command";
                    break;


                // Any code not listed above, including values added to the enum later, gives
                // "Unknown error" instead of an exception.
                default:
                    Resultstring = "Unknown error";
                    break;
            }

            return Resultstring;
        }

    
        /// <summary>
        /// Returns a new array holding all of first followed by all of second, so its length is the
        /// sum of both lengths. Neither input is changed.
        /// </summary>
        public static byte[] Combine(byte[] first, byte[] second)
        {
            byte[] ret = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, ret, 0, first.Length);
            // The second array is written starting right after the last byte of the first one.
            Buffer.BlockCopy(second, 0, ret, first.Length, second.Length);
            return ret;
        }

        //An Integer or Int Password is a value form 0 to 9 consisting of 8 bytes. convert it to a byte array:
        public static byte[] ConvertIntPasswordToHexBytes(int PasswordToConvert)
        {
            byte[] b = new byte[2];
            byte[] s = new byte[2];
            byte[] ToReturn = new byte[4];

            string ConvertedString;
            // -1 marks a password that is not set, which matches the default of
            // EEPROM_Password_Class.IntPassword.
            if (!(PasswordToConvert == -1))
            {
                // D8 pads with zeros to eight digits, so 42 becomes "00000042". Leading zeros
                // matter because each digit fills its own nibble.
                ConvertedString = string.Format("{0:D8}", PasswordToConvert);
            }
            else
            {
                // If there is no password, an empty array is returned instead of four bytes.
                return new byte[0];
            }

            // Each half of four digits becomes two bytes. For example "12345678" gives 0x12, 0x34
            // here and 0x56, 0x78 on the next line. Digits past the eighth are not used.
            b = ConvertStringToHexBytes(ConvertedString.Substring(0, 4));
            s = ConvertStringToHexBytes(ConvertedString.Substring(4, 4));

            // The result is four bytes in digit order, for example 00 00 00 42 for the password
            // 42.
            return Combine(b, s);

        }
    }
}
