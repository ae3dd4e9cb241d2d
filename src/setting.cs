/*
 * Holds a set of user settings (a window position, a format and grouping choice, several on/off
 * flags and an RGB triple) and saves them to or loads them from "xtocsv.ini", a relative path
 * resolved against the process's current working directory. The constructor sets defaults, readini
 * overrides only the fields it finds valid entries for, and writeini writes every field back in
 * the same "KEY = number" form that readini parses. Both file methods swallow all exceptions, so a
 * missing, locked or malformed file leaves the current values in place.
 */
using System;

namespace x2cfe
{
    public class setting
    {
        public int pos_x;
        public int pos_y;
        public byte fileform;
        public bool obnorm;
        public bool obemi;
        public byte grouping;
        public bool trac;
        public byte trar;
        public byte trag;
        public byte trab;
        public bool noftm;
        public setting()
        {
            // A position of -1 marks that no position has been stored yet.
            pos_x = pos_y = -1;
            fileform = 0;
            obnorm = obemi = false;
            grouping = 0;
            trac = true;
            trar = trag = trab = 0;
            noftm = false;
        }
        /// <summary>
        /// Meant to run on freshly constructed defaults: the flag keys can only move a field away
        /// from its default (OB_NORM only sets true, TRA_C only sets false), so calling this again
        /// after changes never resets them.
        /// </summary>
        public void readini()
        {
            if(System.IO.File.Exists("xtocsv.ini"))
            {
                try
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo("xtocsv.ini");
                    // A file larger than 1024 bytes is ignored entirely, not read in part.
                    if(fi.Length > 1024)
                        return;
                    using(System.IO.StreamReader sr = System.IO.File.OpenText("xtocsv.ini"))
                    {
                        string line = sr.ReadLine();
                        // The first line must match the section header exactly, with no extra
                        // spaces; otherwise nothing is loaded.
                        if(line != "[xtocsvfe]")
                            return;
                        while((line = sr.ReadLine()) != null)
                        {
                            int i = line.IndexOf('=');
                            // Requires at least one key character before '=' and at least one
                            // character after it; for "POS_X = 40" the '=' is at index 6 of 10
                            // characters, so it passes, while "=5" or "X=" are skipped.
                            if(i >= 1 && i <= line.Length - 2)
                            {
                                string keyword = line.Substring(0,i).Trim();
                                int intv;
                                try
                                {
                                    // A value that is not a whole number or does not fit in an int
                                    // makes Convert throw, and that line is skipped.
                                    intv = Convert.ToInt32(line.Substring(i+1).Trim());
                                }
                                catch
                                {
                                    continue;
                                }
                                // Unknown keys are ignored, and a repeated key takes the value of
                                // its last valid line.
                                switch(keyword)
                                {
                                    case "POS_X":
                                        pos_x = intv;
                                        break;
                                    case "POS_Y":
                                        pos_y = intv;
                                        break;
                                    case "FORMAT":
                                        // Only 1 or 2 are accepted; any other value, including 0,
                                        // keeps the current value.
                                        switch(intv)
                                        {
                                            case 1:
                                            case 2:
                                                fileform = (byte)intv;
                                                break;
                                        }
                                        break;
                                    case "OB_NORM":
                                        if(intv == 1)
                                            obnorm = true;
                                        break;
                                    case "OB_EMI":
                                        if(intv == 1)
                                            obemi = true;
                                        break;
                                    case "GROUP":
                                        switch(intv)
                                        {
                                            case 1:
                                            case 2:
                                                grouping = (byte)intv;
                                                break;
                                        }
                                        break;
                                    case "TRA_C":
                                        if(intv == 0)
                                            trac = false;
                                        break;
                                    case "TRA_R":
                                        // Values above 255 are clamped to 255, and zero or
                                        // negative values leave the channel unchanged; for example
                                        // "TRA_R = 300" gives 255 and "TRA_R = -4" keeps 0.
                                        if(intv > 255)
                                            trar = 255;
                                        else
                                        {
                                            if(intv > 0)
                                                trar = (byte)intv;
                                        }
                                        break;
                                    case "TRA_G":
                                        if(intv > 255)
                                            trag = 255;
                                        else
                                        {
                                            if(intv > 0)
                                                trag = (byte)intv;
                                        }
                                        break;
                                    case "TRA_B":
                                        if(intv > 255)
                                            trab = 255;
                                        else
                                        {
                                            if(intv > 0)
                                                trab = (byte)intv;
                                        }
                                        break;
                                    case "N_FTM":
                                        if(intv == 1)
                                            noftm = true;
                                        break;
                                }
                            }
                        }
                    }
                }
                catch{}
            }
        }
        /// <summary>
        /// Overwrites the whole file on each call; if the file cannot be written, the error is
        /// swallowed and the settings stay only in memory.
        /// </summary>
        public void writeini()
        {
            try
            {
                using(System.IO.StreamWriter sw = new System.IO.StreamWriter("xtocsv.ini"))
                {
                    sw.WriteLine("[xtocsvfe]");
                    sw.WriteLine("POS_X = " + pos_x.ToString());
                    sw.WriteLine("POS_Y = " + pos_y.ToString());
                    sw.WriteLine("FORMAT = " + fileform.ToString());
                    // Booleans are stored as 1 or 0, the values the read side checks for.
                    sw.WriteLine("OB_NORM = " + Convert.ToByte(obnorm).ToString());
                    sw.WriteLine("OB_EMI = " + Convert.ToByte(obemi).ToString());
                    // A grouping or format of 0 is written as 0, which readini ignores, so on the
                    // next load the field stays at its constructor default of 0.
                    sw.WriteLine("GROUP = " + grouping.ToString());
                    sw.WriteLine("TRA_C = " + Convert.ToByte(trac).ToString());
                    sw.WriteLine("TRA_R = " + trar.ToString());
                    sw.WriteLine("TRA_G = " + trag.ToString());
                    sw.WriteLine("TRA_B = " + trab.ToString());
                    sw.WriteLine("N_FTM = " + Convert.ToByte(noftm).ToString());
                }
            }
            catch{}
        }
    }
}
