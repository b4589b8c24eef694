/*
 * Maps AdwRedskapsdetaljniva to ADW_REDSKAPSDETALJNIVA in the given schema, or "dbo" from the
 * parameterless constructor, with a caller-assigned int key and a nullable name of up to 40
 * characters; no relationships are set here.
 */
namespace KREG.DataLayer.EntityConfigurations
{
    using KREG.Models;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    public class AdwRedskapsdetaljnivaConfiguration : EntityTypeConfiguration<AdwRedskapsdetaljniva>
    {
        public AdwRedskapsdetaljnivaConfiguration() : this("dbo")
        {
        }

        public AdwRedskapsdetaljnivaConfiguration(string schema)
        {
            ToTable("ADW_REDSKAPSDETALJNIVA", schema);
            HasKey(x => x.ReddetnivaId);

            Property(x => x.ReddetnivaId).HasColumnName(@"REDDETNIVA_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.ReddetnivaNamn).HasColumnName(@"REDDETNIVA_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
        }
    }
}
