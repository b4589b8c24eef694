/*
 * Maps AdwFangstomrade onto ADW_FANGSTOMRADE with an application-supplied int key and links each
 * row to at most one AdwArea. The nullable AREA_ID column is the foreign key, and it also backs
 * that area's AdwFangstomraden collection.
 */
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwFangstomradeConfiguration : EntityTypeConfiguration<AdwFangstomrade>
    {
        public AdwFangstomradeConfiguration() : this("dbo")
        {
        }

        public AdwFangstomradeConfiguration(string schema)
        {
            ToTable("ADW_FANGSTOMRADE", schema);
            HasKey(x => x.FangomrId);
            Property(x => x.FangomrId).HasColumnName("FANGOMR_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.FangomrNamn).HasColumnName("FANGOMR_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.AreaId).HasColumnName("AREA_ID").HasColumnType("int").IsOptional();

            // With no cascade rule in the database, deleting an area that stored rows still
            // reference fails unless their AREA_ID is cleared first.
            HasOptional(a => a.AdwArea).WithMany(b => b.AdwFangstomraden).HasForeignKey(c => c.AreaId).WillCascadeOnDelete(false);
        }
    }
}
