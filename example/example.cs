/*
 * Runs a setting through one load, print and save cycle: readini fills the eleven fields, each is
 * printed as name = value, and writeini stores them again.
 */
using System;

namespace x2cfe
{
    /// <summary>
    /// Loads xtocsv.ini from the current directory, prints each setting, and saves it back.
    /// </summary>
    public class example
    {
        public static void Main()
        {
            setting set = new setting();
            // This must come before the prints, or they show the constructor's defaults.
            set.readini();
            Console.WriteLine("pos_x = " + set.pos_x.ToString());
            Console.WriteLine("pos_y = " + set.pos_y.ToString());
            Console.WriteLine("fileform = " + set.fileform.ToString());
            Console.WriteLine("obnorm = " + set.obnorm.ToString());
            Console.WriteLine("obemi = " + set.obemi.ToString());
            Console.WriteLine("grouping = " + set.grouping.ToString());
            Console.WriteLine("trac = " + set.trac.ToString());
            Console.WriteLine("trar = " + set.trar.ToString());
            Console.WriteLine("trag = " + set.trag.ToString());
            Console.WriteLine("trab = " + set.trab.ToString());
            Console.WriteLine("noftm = " + set.noftm.ToString());
            // Saving last writes back what was loaded, or the defaults when no file could be read.
            set.writeini();
        }
    }
}
