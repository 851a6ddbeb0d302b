/*
 * Holds a keyed item whose identity is the pair Value1 and Value2: Equals and GetHashCode compare
 * only those two strings, while ToString shows Text, adding Value1 in brackets when it differs.
 */
using System;
using System.Collections.Generic;

namespace MeldaZa.Models
{
    public class SpecialObj
    {
        public decimal Number1 = 0;
        public decimal Number2 = 0;
        public int Count1 = 0;
        public int Count2 = 0;
        public string Text = "";
        public string Value1 = "";
        public string Value2 = "";
        public string Value3 = "";
        public string Value4 = "";
        public string Value5 = "";

        public SpecialObj(string value1, string value2)
        {
            Value1 = value1;
            Value2 = value2;
        }

        /// <summary>
        /// Value2 keeps its initial empty string, so this item equals one built with the same
        /// Value1 and an empty Value2.
        /// </summary>
        public SpecialObj(string value1)
        {
            Value1 = value1;
        }

        public override string ToString()
        {
            // For example, Text "Red" with Value1 "R" gives "Red[R]", while Value1 "Red" or empty
            // gives just "Red".
            if (!string.IsNullOrEmpty(Value1) && !Value1.Equals(Text))
                return Text + "[" + Value1 + "]";
            else
                return Text;
        }

        public override bool Equals(object obj)
        {
            // Text, the numbers, the counts and Value3 to Value5 play no part, so items differing
            // only there count as equal.
            return (obj != null && obj is SpecialObj && (Value1.Equals(((SpecialObj)obj).Value1) && Value2.Equals(((SpecialObj)obj).Value2)));
        }

        /// <summary>
        /// Mixes in Value1 and Value2 alone, the fields Equals compares, so equal items share a hash
        /// code.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 29335732;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Value1);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Value2);
            return hashCode;
        }
    }
}
