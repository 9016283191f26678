using System;

namespace AmountInWords
{
    /// <summary>An amount of rupees in words, in the Indian numbering (thousand, lakh, crore; below a thousand crore), as the fee reports print it.</summary>
    public class AmountInWords
    {
        static readonly string[] Ones = { "", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten",
            "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
        static readonly string[] Tens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

        /// <summary>A number below 1000 in words ("" for 0).</summary>
        static string Words(long n)
        {
            string words = n >= 100 ? Ones[n / 100] + " Hundred " : "";
            n %= 100;
            words += n < 20 ? Ones[n] : Tens[n / 10] + " " + Ones[n % 10];
            return words.Trim();
        }

        /// <summary>For example 4500.50 gives "Rupees Four Thousand Five Hundred and Fifty Paise Only".</summary>
        public string ConvertIntoWords(decimal amount)
        {
            long rupees = (long)Math.Floor(amount);
            long paise = (long)Math.Round((amount - rupees) * 100);
            long[] parts = { rupees / 10000000, rupees / 100000 % 100, rupees / 1000 % 100, rupees % 1000 };
            string[] names = { " Crore ", " Lakh ", " Thousand ", "" };
            string words = "";
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i] > 0)
                    words += Words(parts[i]) + names[i];
            }
            words = "Rupees " + (words.Trim() == "" ? "Zero" : words.Trim());
            return words + (paise > 0 ? " and " + Words(paise) + " Paise" : "") + " Only";
        }
    }
}
