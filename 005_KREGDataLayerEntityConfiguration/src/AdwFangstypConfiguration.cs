/*
 * Maps AdwFangstyp onto ADW_FANGSTYP with an application-supplied int key, optional name and info
 * text, and two optional pairs that each store a text label beside an int number. The no-argument
 * constructor chains with the "dbo" schema.
 */
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwFangstypConfiguration : EntityTypeConfiguration<AdwFangstyp>
    {
        public AdwFangstypConfiguration() : this("dbo")
        {
        }

        public AdwFangstypConfiguration(string schema)
        {
            ToTable("ADW_FANGSTYP", schema);
            HasKey(x => x.FangtypId);
            // DatabaseGeneratedOption.None means the database never creates keys here, so inserts
            // need FANGTYP_ID set by the caller, and a duplicate value is rejected by the primary
            // key.
            Property(x => x.FangtypId).HasColumnName("FANGTYP_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.FangtypNamn).HasColumnName("FANGTYP_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            // Each max length becomes the nvarchar size, here nvarchar(500), and DbContext
            // validation rejects a longer string before SaveChanges sends it.
            Property(x => x.FangtypInfo).HasColumnName("FANGTYP_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            Property(x => x.FangsttypGruppInfo).HasColumnName("FANGTYP_GRUPPINFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(50);
            Property(x => x.FangsttypGruppNr).HasColumnName("FANGTYP_GRUPPNR").HasColumnType("int").IsOptional();
            Property(x => x.FangsttypTypInfo).HasColumnName("FANGTYP_TYPINFO").HasColumnType("nvarchar").HasMaxLength(50).IsOptional();
            Property(x => x.FangsttypTypNr).HasColumnName("FANGTYO_TYPNR").HasColumnType("int").IsOptional();
        }
    }
}
