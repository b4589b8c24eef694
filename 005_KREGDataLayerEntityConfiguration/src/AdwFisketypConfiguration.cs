/*
 * Maps the AdwFisketyp entity onto the ADW_FISKETYP table for Entity Framework, setting each
 * column's SQL type, length and nullability; the parameterless constructor passes "dbo" on to the
 * schema constructor.
 */
namespace KREG.DataLayer.EntityConfigurations
{
    using KREG.Models;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    public class AdwFisketypConfiguration : EntityTypeConfiguration<AdwFisketyp>
    {
        public AdwFisketypConfiguration() : this("dbo")
        {
        }

        public AdwFisketypConfiguration(string schema)
        {
            ToTable("ADW_FISKETYP", schema);
            HasKey(x => x.FisketypId);

            // The key is not database-generated, so EF inserts whatever FisketypId the caller set,
            // and an unset int key goes in as 0.
            Property(x => x.FisketypId).HasColumnName(@"FISKETYP_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.FisketypNamn).HasColumnName(@"FISKETYP_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.FisketypInfo).HasColumnName(@"FISKETYP_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            Property(x => x.FisketypSortering).HasColumnName(@"FISKETYP_SORTERING").HasColumnType("int").IsOptional();
        }
    }
}
