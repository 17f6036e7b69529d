/*
 * Holds two TextMeshPro input validators. Each takes the current text, the caret position and the
 * typed character, appends to the text itself, and returns the character to accept it or 0 to
 * reject it. The digit validator accepts only 0 to 9. The phone validator also accepts only
 * digits, but builds the (000) 000-0000 shape as it goes, adding brackets, a space and a dash
 * according to the current length.
 */
using UnityEngine;


namespace TMPro
{
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            // The digit is appended and pos advanced here, so it lands at the end of the text
            // whatever the caret position was.
            if (ch >= '0' && ch <= '9')
            {
                text += ch;
                pos += 1;
                return ch;
            }

            return (char)0;
        }
    }

    /// <summary>
    /// Example of a input validator for a phone number.     
    /// Format is (000) 000-0000
    /// </summary>
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            // Non-digits return 0 and leave text and pos unchanged.
            if (ch < '0' || ch > '9') return (char)0;

            int length = text.Length;

            // Only the case where i equals the current length appends, so one piece is added per
            // call, and pos ends as that last case sets it. From length 14 on, nothing is appended
            // but ch is still returned with pos 14.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        // Empty text becomes "(" plus the digit, for example "(5" with pos 2.
                        if (i == length) text = "(" + ch;
                        pos = 2;
                        break;
                    case 1:
                        if (i == length) text += ch;
                        pos = 2;
                        break;
                    case 2:
                        if (i == length) text += ch;
                        pos = 3;
                        break;
                    case 3:
                        // Length 3, for example "(12" plus 3, becomes "(123) " with pos 6, past
                        // the bracket and space.
                        if (i == length) text += ch + ") ";
                        pos = 6;
                        break;
                    case 4:
                        // Text of length 4 still has no closing bracket, so ") " is added before
                        // the digit.
                        if (i == length) text += ") " + ch;
                        pos = 7;
                        break;
                    case 5:
                        if (i == length) text += " " + ch;
                        pos = 7;
                        break;
                    case 6:
                        if (i == length) text += ch;
                        pos = 7;
                        break;
                    case 7:
                        if (i == length) text += ch;
                        pos = 8;
                        break;
                    case 8:
                        // Length 8, for example "(123) 45" plus 6, becomes "(123) 456-" with pos
                        // 10.
                        if (i == length) text += ch + "-";
                        pos = 10;
                        break;
                    case 9:
                        if (i == length) text += "-" + ch;
                        pos = 11;
                        break;
                    case 10:
                        if (i == length) text += ch;
                        pos = 11;
                        break;
                    case 11:
                        if (i == length) text += ch;
                        pos = 12;
                        break;
                    case 12:
                        if (i == length) text += ch;
                        pos = 13;
                        break;
                    case 13:
                        // Length 13 takes the last digit and gives the full 14-character number,
                        // for example "(123) 456-7890".
                        if (i == length) text += ch;
                        pos = 14;
                        break;
                    default:
                        break;
                }
            }

            return ch;
        }
    }
}
