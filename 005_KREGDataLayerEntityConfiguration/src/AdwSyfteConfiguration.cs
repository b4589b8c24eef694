/*
 * Maps the AdwSyfte entity to the ADW_SYFTE table for Entity Framework 6. The parameterless
 * constructor passes the schema "dbo" to the schema constructor, which sets the table, the key and
 * the column mappings.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwSyfteConfiguration : EntityTypeConfiguration<AdwSyfte>
    {
        public AdwSyfteConfiguration() : this("dbo")
        {
        }

        public AdwSyfteConfiguration(string schema)
        {
            ToTable("ADW_SYFTE", schema);
            HasKey(x => x.SyfteId);

            // No database generation (None), so an inserted row keeps the SyfteId that the caller
            // assigned.
            Property(x => x.SyfteId).HasColumnName(@"SYFTE_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.SyfteNamn).HasColumnName(@"SYFTE_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.SyfteInfo).HasColumnName(@"SYFTE_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
        }
    }
}
