/*
 * Maps the AdwStorningstyp entity to the ADW_STORNINGSTYP table for Entity Framework 6. The
 * parameterless constructor passes the schema "dbo" to the schema constructor, which sets the
 * table, the key and the four columns.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwStorningstypConfiguration : EntityTypeConfiguration<AdwStorningstyp>
    {
        public AdwStorningstypConfiguration() : this("dbo")
        {
        }

        public AdwStorningstypConfiguration(string schema)
        {
            ToTable("ADW_STORNINGSTYP", schema);
            HasKey(x => x.StorntypId);

            // The key is not generated by the database (None), so the caller supplies each new
            // row's StorntypId.
            Property(x => x.StorntypId).HasColumnName(@"STORNTYP_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.StorntypNamn).HasColumnName(@"STORNTYP_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.StorntypInfo).HasColumnName(@"STORNTYP_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            // A nullable nvarchar of length 1, so the column holds at most one character, or null.
            Property(x => x.StorntypReddetniva).HasColumnName(@"STORNTYP_REDDETNIVA").HasColumnType("nvarchar").IsOptional().HasMaxLength(1);
        }
    }
}
