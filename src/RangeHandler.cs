/*
 * Wraps a jagged string table whose first row holds the column headings, and looks up cells and
 * rows by heading name without regard to case. The constructor builds a heading-to-position map
 * that every name-based lookup uses. An unknown heading becomes -1, which lookups turn into a
 * message text or null.
 */
using System;
using System.Collections.Generic;

namespace DRAVATRO
{
    internal class RangeHandler
    {
        #region fält

        private string[][] mRange;
        /// <summary>
        /// Maps each lowercased heading to its column position. A repeated heading keeps its last
        /// position, because later assignments overwrite earlier ones.
        /// </summary>
        private Dictionary<string, int> mIndexes = new Dictionary<string, int>();
        #endregion

        #region Konstruktorer

        internal RangeHandler(string[][] range)
        {
            SparaRange(range);
        }

        #endregion

        #region egenskaper
        internal string[][] Range { get { return mRange; } }
        #endregion


        internal string HamtaVarde(string[] rad, string columnName)
        {
            int index = GetIndex(columnName);

            // An unknown heading gives a message string in place of a cell value.
            if (index != -1)
                return rad[GetIndex(columnName)];

            else 
                return "Kunde inte hitta kolumn: " + columnName;
        }
        internal string HamtaVarde(string[] rad, int index)
        {
            if (index != -1)
                return rad[index];

            else
                return string.Format("Kunde inte hitta kolumn: {0}", index);
        }

        internal string[] HamtaRad(string kolumn, string varde) 
        {
            int index = GetIndex(kolumn);
            // A column that is not among the headings matches no row.
            if (index == -1)
                return null;

            // The heading row is searched too, so HamtaRad("Namn", "Namn") returns row 0 when that
            // heading is exactly "Namn".
            foreach (var r in mRange)
            {
                if (r[index] == varde)
                    return r;
            }
            return null;
        }

        private void SparaRange(string[][] range)
        {
            mIndexes.Clear();
            mRange = range;
            // The table needs at least one row, or indexing row 0 throws.
            for (int i = 0; i < range[0].Length; i++)
            {
                mIndexes[range[0][i].ToLower()] = i;
            }
        }
        internal int GetIndex(string kolumn)
        {
            // This lowercases the name the same way SparaRange does, so "Pris" and "PRIS" find the
            // same column.
            if (mIndexes.TryGetValue(kolumn.ToLower(), out int index))
                return index;
            
            else
                return -1;
        }
    }
}
