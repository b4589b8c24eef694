/*
 * A plain log record whose ToString joins its fields into one semicolon-separated line; a null
 * DateTime leaves the Time part empty.
 */
using System;

namespace Logger
{
    public class LogPost
    {
        public long Id { get; set; }
        public DateTime? DateTime { get; set; }

        public string Application { get; set; }
        public string UserName { get; set; }
        public string ComputerName { get; set; }

        public string CurrentMethod { get; set; }
        public string CurrentClass { get; set; }

        public string Message { get; set; }

        public override string ToString()
        {
            // Only the time of day is printed, through ToLongTimeString, so the date part of
            // DateTime is left out of the line.
            return "Id:" + Id + "; Time:" + DateTime?.ToLongTimeString() + "; Application:" + Application +
                   "; Username:" + UserName + "; Computername:" + ComputerName + "; Class:" + CurrentClass + "; Method:" + 
                   CurrentMethod + "; Message:" + Message;
        }
    }
}
