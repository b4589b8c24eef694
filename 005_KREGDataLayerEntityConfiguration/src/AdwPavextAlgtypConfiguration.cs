/*
 * Maps the AdwPavextAlgtyp entity to table ADW_PAVEXTALGTYP in the given schema, or in "dbo" when
 * the parameterless constructor is used. Every column except ID is nullable.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwPavextAlgtypConfiguration : EntityTypeConfiguration<AdwPavextAlgtyp>
    {
        public AdwPavextAlgtypConfiguration() : this("dbo") { }

        public AdwPavextAlgtypConfiguration(string schema)
        {
            ToTable("ADW_PAVEXTALGTYP", schema);
            HasKey(x => x.Id);
            // DatabaseGeneratedOption.None means the database assigns no ID, so each new row must
            // carry its ID from the caller, and a duplicate ID fails on insert.
            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.Namn).HasColumnName("Namn").HasColumnType("nvarchar").IsOptional().HasMaxLength(50);
            Property(x => x.Info).HasColumnName("Info").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            Property(x => x.Kod).HasColumnName("Kod").HasColumnType("int").IsOptional();
        }
    }
}
