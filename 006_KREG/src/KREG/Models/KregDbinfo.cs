/*
 * Single record of database version and last update time.
 */
using System;
namespace KREG.Models
{
    public class KregDbinfo
    {
        public int Id { get; set; }
        public string DbVersion { get; set; }
        public DateTime? DbUppdaterad { get; set; }
    }
}
