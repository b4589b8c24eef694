/*
 * Maps KregOmgivningsStorning onto KREG_OMGIVNINGS_STORNING: each row requires a parent
 * KregOmgivningsData and may reference an AdwStorningstyp and a Redskapsdetalj row. It uses the
 * dbo schema by default and cascades deletes only from the parent data.
 */
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregOmgivningsStorningConfiguration : EntityTypeConfiguration<KregOmgivningsStorning>
    {
        public KregOmgivningsStorningConfiguration() : this("dbo")
        {

        }

        public KregOmgivningsStorningConfiguration(string schema)
        {
            ToTable("KREG_OMGIVNINGS_STORNING", schema);

            HasKey(x => x.Id);

            Property(x => x.Id)
                .HasColumnName("ID")
                .HasColumnType("int")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(x => x.OmgivningsdataId)
                .HasColumnName("Omgivningsdata_ID")
                .HasColumnType("int")
                .IsRequired();

            Property(x => x.RedskapsdetaljId)
                .HasColumnName("RedskapDetalj_ID")
                .HasColumnType("int")
                .IsOptional();

            // StorningId is the key for AdwStorningstyp, not this row's own key; it and
            // RedskapsdetaljId are both nullable columns.
            Property(x => x.StorningId)
                .HasColumnName("Storning_ID")
                .HasColumnType("int")
                .IsOptional();

            // Relationships
            HasOptional(a => a.AdwStorningstyp)
                .WithMany(b => b.KregOmgivningsStorningar)
                .HasForeignKey(c => c.StorningId)
                .WillCascadeOnDelete(false);

            // Neither optional link cascades, so deleting an AdwStorningstyp or the Redskapsdetalj
            // row never removes rows here.
            HasOptional(a => a.AwdRedskapsdetalj)
                .WithMany(b => b.KregOmgivningsStorningar)
                .HasForeignKey(c => c.RedskapsdetaljId)
                .WillCascadeOnDelete(false);

            // Required and cascading: a row cannot exist without its KregOmgivningsData and is
            // deleted with it.
            HasRequired(a => a.KregOmgivningsData)
                .WithMany(b => b.KregOmgivningsStorningar)
                .HasForeignKey(c => c.OmgivningsdataId)
                .WillCascadeOnDelete(true);
        }
    }
}
