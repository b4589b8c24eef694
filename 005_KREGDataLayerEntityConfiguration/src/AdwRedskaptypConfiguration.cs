/*
 * Maps AdwRedskaptyp to ADW_REDSKAPTYP in the given schema, or "dbo" by default. Each type may
 * belong to one AdwRedskapsgrundtyp and then appears in that base type's AdwRedskaptyper
 * collection.
 */
namespace KREG.DataLayer.EntityConfigurations
{
    using KREG.Models;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    public class AdwRedskaptypConfiguration : EntityTypeConfiguration<AdwRedskaptyp>
    {
        public AdwRedskaptypConfiguration() : this("dbo")
        {
        }

        public AdwRedskaptypConfiguration(string schema)
        {
            ToTable("ADW_REDSKAPTYP", schema);
            HasKey(x => x.RedtypId);

            Property(x => x.RedtypId).HasColumnName(@"REDTYP_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.RedtypNamn).HasColumnName(@"REDTYP_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.RedtypInfo).HasColumnName(@"REDTYP_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            // This is a nullable foreign key, so a type may have no base type. Cascade delete is
            // off, so deleting a base type leaves its types in place.
            Property(x => x.RedgrtypId).HasColumnName(@"REDGRTYP_ID").HasColumnType("int").IsOptional();

            // Foreign keys
            HasOptional(a => a.AdwRedskapsgrundtyp).WithMany(b => b.AdwRedskaptyper).HasForeignKey(c => c.RedgrtypId).WillCascadeOnDelete(false);
        }
    }
}
