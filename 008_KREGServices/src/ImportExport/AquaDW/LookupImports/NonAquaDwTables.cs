/*
 * Supplies the gear detail levels as a fixed list instead of a warehouse read: the "-" entry with
 * id -1 first, then "Hela" with 1 and "Delar" with 2, built anew on every call.
 */
using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class NonAquaDwTables
    {
        public static List<AdwRedskapsdetaljniva> CreateRedskapsDetaljniva()
        {
            return new List<AdwRedskapsdetaljniva>
            {
                new AdwRedskapsdetaljniva { ReddetnivaId = -1, ReddetnivaNamn = "-" },
                new AdwRedskapsdetaljniva { ReddetnivaId = 1, ReddetnivaNamn = "Hela" },
                new AdwRedskapsdetaljniva { ReddetnivaId = 2, ReddetnivaNamn = "Delar" },
            };
        }
    }
}
