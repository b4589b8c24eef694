/*
 * Maps the AdwSkadetyp entity to the ADW_SKADETYP table for Entity Framework 6. The parameterless
 * constructor passes the schema "dbo" on to the schema constructor, which sets the table, the key
 * and every column mapping in one pass.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwSkadetypConfiguration : EntityTypeConfiguration<AdwSkadetyp>
    {
        public AdwSkadetypConfiguration() : this("dbo")
        {
        }

        public AdwSkadetypConfiguration(string schema)
        {
            ToTable("ADW_SKADETYP", schema);
            HasKey(x => x.SktypId);

            // With DatabaseGeneratedOption.None the database does not create SktypId, so every
            // insert must carry an id that the caller sets.
            Property(x => x.SktypId).HasColumnName(@"SKTYP_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.SktypNamn).HasColumnName(@"SKTYP_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.SktypInfo).HasColumnName(@"SKTYP_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
        }
    }
}
