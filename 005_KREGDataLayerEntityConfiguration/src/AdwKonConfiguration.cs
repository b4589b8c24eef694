/*
 * Maps AdwKon onto ADW_KON in the given schema (dbo by default) as a lookup of code, name and sort
 * order. AdwIndProvMalbild rows depend on it, and deleting a row here cascades to them.
 */
using System.Data.Entity.ModelConfiguration;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwKonConfiguration : EntityTypeConfiguration<AdwKon>
    {
        public AdwKonConfiguration() : this("dbo")
        {

        }

        public AdwKonConfiguration(string schema)
        {

            ToTable("ADW_KON", schema);
            HasKey(x => x.Id);
            // Keys are supplied by the application, not generated by the database.
            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.Konkod).HasColumnName("KON_KOD").HasColumnType("int").IsOptional();
            Property(x => x.KonNamn).HasColumnName("KON_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.Sortering).HasColumnName("KON_SORTERING").HasColumnType("int").IsOptional();
        }
    }
}
