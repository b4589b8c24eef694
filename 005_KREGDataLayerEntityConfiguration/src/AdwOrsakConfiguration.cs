/*
 * Maps AdwOrsak to ADW_ORSAK in the given schema, or "dbo" by default, with an int key the
 * application supplies and nullable name and info columns of 40 and 500 characters.
 */
namespace KREG.DataLayer.EntityConfigurations
{
    using KREG.Models;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    public class AdwOrsakConfiguration : EntityTypeConfiguration<AdwOrsak>
    {
        public AdwOrsakConfiguration() : this("dbo")
        {
        }

        public AdwOrsakConfiguration(string schema)
        {
            ToTable("ADW_ORSAK", schema);
            HasKey(x => x.OrsId);

            // Generation is off, so inserting an OrsId already in the table fails on the primary
            // key.
            Property(x => x.OrsId).HasColumnName(@"ORS_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.OrsNamn).HasColumnName(@"ORS_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.OrsInfo).HasColumnName(@"ORS_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
        }
    }
}
