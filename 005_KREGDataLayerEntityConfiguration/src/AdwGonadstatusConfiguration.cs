/*
 * Maps AdwGonadstatus onto ADW_GONADSTATUS in the given schema (dbo by default). Each row carries
 * a name, a numeric code, two 500-character explanation texts and a comparison code. A row may
 * belong to one AdwGonadstatusTyp.
 */
using System.Data.Entity.ModelConfiguration;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwGonadstatusConfiguration : EntityTypeConfiguration<AdwGonadstatus>
    {
        public AdwGonadstatusConfiguration() : this("dbo")
        {

        }

        public AdwGonadstatusConfiguration(string schema)
        {

            ToTable("ADW_GONADSTATUS", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // The type link is optional, so a null GONST_GONSTYP_ID means the status belongs to no
            // type.
            Property(x => x.AdwGonadstatusTypId).HasColumnName("GONST_GONSTYP_ID").HasColumnType("int").IsOptional();
            Property(x => x.GonstNamn).HasColumnName("GONSTYP_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            // numeric(2,0) holds whole numbers from -99 to 99, so a value such as 100 overflows
            // the column.
            Property(x => x.GonstKod).HasColumnName("GONSTYP_KOD").HasColumnType("numeric").IsOptional().HasPrecision(2,0);
            Property(x => x.GonstForklHona).HasColumnName("GONSTYP_FORKL_HONA").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            Property(x => x.GonstForklHane).HasColumnName("GONSTYP_FORKL_HANE").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            // numeric(1,0) allows a single digit, from -9 through 9.
            Property(x => x.GonstJmfKod).HasColumnName("GONSTYP_JMFKOD").HasColumnType("numeric").IsOptional().HasPrecision(1, 0);

            HasOptional(a => a.AdwGonadstatusTyp).WithMany(b => b.AdwGonadstatus).HasForeignKey(c => c.AdwGonadstatusTypId).WillCascadeOnDelete(false);
        }
    }
}
