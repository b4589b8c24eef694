/*
 * Maps AdwFiskeMall onto ADW_FISKE_MALL in the given schema (dbo by default). Each row stores a
 * named template body with its MIME type, type number and update date. Each template is linked to
 * its creator through PersId and to an area through AreaId.
 */
using System.Data.Entity.ModelConfiguration;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwFiskeMallConfiguration : EntityTypeConfiguration<AdwFiskeMall>
    {
        public AdwFiskeMallConfiguration() : this("dbo")
        {

        }

        public AdwFiskeMallConfiguration(string schema)
        {

            ToTable("ADW_FISKE_MALL", schema);
            HasKey(x => x.Id);
            // IDs are supplied by the application; the database does not generate them.
            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.Namn).HasColumnName("NAMN").HasColumnType("nvarchar").IsRequired().HasMaxLength(500);
            Property(x => x.Mall).HasColumnName("MALL").HasColumnType("nvarchar(max)").IsRequired();
            // PersId is stored under the column name CREATOR_ID, so raw SQL against the table must
            // use that name.
            Property(x => x.PersId).HasColumnName("CREATOR_ID").HasColumnType("int").IsRequired();
            Property(x => x.AreaId).HasColumnName("AREA_ID").HasColumnType("int").IsRequired();
            Property(x => x.Info).HasColumnName("INFO").HasColumnType("nvarchar").IsOptional();
            Property(x => x.MimeType).HasColumnName("MIME_TYPE").HasColumnType("nvarchar").IsRequired().HasMaxLength(50);
            // The SQL date type keeps only the calendar day, so any time of day on UpDateTime is
            // dropped when the row is saved.
            Property(x => x.UpDateTime).HasColumnName("UPDATE_TIME").HasColumnType("Date").IsRequired();
            Property(x => x.Malltyp).HasColumnName("MALLTYP").HasColumnType("nvarchar").IsOptional();
            Property(x => x.MallTypNr).HasColumnName("MALLTYP_ID").HasColumnType("int").IsRequired();
      
            // Neither relationship cascades, so deleting a creator or area does not delete the
            // templates that reference it.
            HasRequired(a => a.AdwPersonCreator).WithMany(b => b.AdwFiskeMallar).HasForeignKey(c => c.PersId).WillCascadeOnDelete(false);
            HasRequired(a => a.AdwArea).WithMany(b => b.AdwFiskeMallar).HasForeignKey(c => c.AreaId).WillCascadeOnDelete(false);
        }
    }
}
