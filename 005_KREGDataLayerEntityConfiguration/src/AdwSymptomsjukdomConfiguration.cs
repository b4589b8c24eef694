/*
 * Maps the AdwSymptomsjukdom entity to the ADW_SYMPTOMSJUKDOM table for Entity Framework 6. The
 * parameterless constructor passes the schema "dbo" to the schema constructor, which sets the
 * table, the key and the four columns.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwSymptomsjukdomConfiguration : EntityTypeConfiguration<AdwSymptomsjukdom>
    {
        public AdwSymptomsjukdomConfiguration() : this("dbo")
        {
        }

        public AdwSymptomsjukdomConfiguration(string schema)
        {
            ToTable("ADW_SYMPTOMSJUKDOM", schema);
            HasKey(x => x.SymsjukId);

            // The key is not generated by the database (None), so the caller must set SymsjukId
            // before insert.
            Property(x => x.SymsjukId).HasColumnName(@"SYMSJUK_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.SymsjukNamn).HasColumnName(@"SYMSJUK_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.SymsjukInfo).HasColumnName(@"SYMSJUK_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            // An optional code column of up to five characters. Like the name and info columns, it
            // is nullable.
            Property(x => x.SymsjukKod).HasColumnName(@"SYMSJUK_KOD").HasColumnType("nvarchar").IsOptional().HasMaxLength(5);
        }
    }
}
