/*
 * Maps AdwRedskapsdetalj to ADW_REDSKAPSDETALJ. Each detail may belong to one AdwRedskap through
 * RED_ID, which lists it in its AdwRedskapsdetaljs collection; deleting that AdwRedskap does not
 * cascade to its details.
 */
namespace KREG.DataLayer.EntityConfigurations
{
    using KREG.Models;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    public class AdwRedskapsdetaljConfiguration : EntityTypeConfiguration<AdwRedskapsdetalj>
    {
        public AdwRedskapsdetaljConfiguration() : this("dbo")
        {
        }

        public AdwRedskapsdetaljConfiguration(string schema)
        {
            ToTable("ADW_REDSKAPSDETALJ", schema);
            HasKey(x => x.RedetId);

            // RedetId maps to a column named just ID rather than a prefixed name, and like the
            // other keys it is supplied by the application.
            Property(x => x.RedetId).HasColumnName(@"ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.RedId).HasColumnName(@"RED_ID").HasColumnType("int").IsOptional();
            Property(x => x.ReddetNamn).HasColumnName(@"REDDET_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            // numeric(5,1) allows values up to 9999.9 with one decimal place.
            Property(x => x.ReddetMsakstorlekMm).HasColumnName(@"REDDET_MSAKSTORLEK_MM").HasColumnType("numeric").IsOptional().HasPrecision(5,1);
            // This ordering value is nullable, and the mapping sets no load order from it.
            Property(x => x.RedDetOrdning).HasColumnName(@"REDDET_ORDNING").HasColumnType("int").IsOptional();

            // Foreign keys
            HasOptional(a => a.AdwRedskap).WithMany(b => b.AdwRedskapsdetaljs).HasForeignKey(c => c.RedId).WillCascadeOnDelete(false);
        }
    }
}
