/*
 * Maps AdwRedskapsgrundtyp to ADW_REDSKAPSGRUNDTYP with a caller-assigned key and nullable name
 * and info. Its AdwRedskap and AdwRedskaptyper collections are configured from the dependent side,
 * in AdwRedskapConfiguration and AdwRedskaptypConfiguration.
 */
namespace KREG.DataLayer.EntityConfigurations
{
    using KREG.Models;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    public class AdwRedskapsgrundtypConfiguration : EntityTypeConfiguration<AdwRedskapsgrundtyp>
    {
        public AdwRedskapsgrundtypConfiguration() : this("dbo")
        {
        }

        public AdwRedskapsgrundtypConfiguration(string schema)
        {
            ToTable("ADW_REDSKAPSGRUNDTYP", schema);
            HasKey(x => x.RedgrtypId);

            // This key is the value both dependent tables store in their own REDGRTYP_ID columns.
            Property(x => x.RedgrtypId).HasColumnName(@"REDGRTYP_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.RedgrtypNamn).HasColumnName(@"REDGRTYP_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.RedgrtypInfo).HasColumnName(@"REDGRTYP_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
        }
    }
}
