/*
 * Maps KregAbout to table KREG_ABOUT in the given schema or in "dbo".
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregAboutConfiguration : EntityTypeConfiguration<KregAbout>
    {
        public KregAboutConfiguration() : this("dbo") { }
        public KregAboutConfiguration(string schema)
        {
            ToTable("KREG_ABOUT", schema);
            HasKey(x => x.Id);

            // Unlike the lookup tables, this key is an identity column: the database assigns ID on
            // insert and EF reads it back into the entity.
            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // IsMaxLength maps to nvarchar(max), so AboutText has no length cap.
            Property(x => x.AboutText).HasColumnName("AboutText").HasColumnType("nvarchar").IsOptional().IsMaxLength();
        }
    }
}
