/*
 * Maps AdwRedskap to ADW_REDSKAP and links it to two lookup entities. Each row may point to an
 * AdwRedskapsgrundtyp through REDGRTYP_ID and to an AdwRedskaptyp through REDTYP_ID, and both
 * principals list the rows in their AdwRedskap collections.
 */
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwRedskapConfiguration : EntityTypeConfiguration<AdwRedskap>
    {
        public AdwRedskapConfiguration() : this("dbo")
        {
        }

        public AdwRedskapConfiguration(string schema)
        {
            ToTable("ADW_REDSKAP", schema);
            HasKey(x => x.RedId);

            Property(x => x.RedId).HasColumnName(@"RED_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // This column is nullable, so a row can exist without a base type. It is not tied to
            // the base type stored on the referenced AdwRedskaptyp, so the two values can differ.
            Property(x => x.RedgrtypId).HasColumnName(@"REDGRTYP_ID").HasColumnType("int").IsOptional();
            Property(x => x.RedInfo).HasColumnName(@"RED_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            Property(x => x.Redskap).HasColumnName(@"REDSKAP").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.RedtypId).HasColumnName(@"REDTYP_ID").HasColumnType("int").IsOptional();
            Property(x => x.RedKod).HasColumnName(@"RED_KOD").HasColumnType("nvarchar").IsOptional().HasMaxLength(10);

            // Foreign keys
            HasOptional(a => a.AdwRedskapsgrundtyp).WithMany(b => b.AdwRedskap).HasForeignKey(c => c.RedgrtypId).WillCascadeOnDelete(false);
            // Cascade delete is off for both links, so removing a type or a base type does not
            // remove rows here.
            HasOptional(a => a.AdwRedskaptyp).WithMany(b => b.AdwRedskap).HasForeignKey(c => c.RedtypId).WillCascadeOnDelete(false);
        }
    }
}
