/*
 * Maps the AdwArtlista entity for Entity Framework onto table ADW_ARTLISTA in the schema given to
 * the constructor (dbo by default). It ties each row to one AdwArtbestamning and one
 * AdwArtlistaOmrade.
 */
using System.Data.Entity.ModelConfiguration;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwArtlistaConfiguration : EntityTypeConfiguration<AdwArtlista>
    {
        public AdwArtlistaConfiguration() : this("dbo")
        {

        }

        public AdwArtlistaConfiguration(string schema)
        {

            ToTable("ADW_ARTLISTA", schema);
            HasKey(x => x.ArtlistaId);
            // Key values are never generated by the database, so callers must assign ArtlistaId
            // before insert.
            Property(x => x.ArtlistaId).HasColumnName("ARTLISTA_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.AdwArtlistaOmradeId).HasColumnName("ARTLISTA_OMRADE_ID").HasColumnType("int");
            Property(x => x.ArtlistaSortering).HasColumnName("ARTLISTA_SORTERING").HasColumnType("int");
            Property(x => x.ArtbestId).HasColumnName("ARTBEST_ID").HasColumnType("int").IsRequired();
      
            // Cascade delete is off, so deleting a referenced AdwArtbestamning or
            // AdwArtlistaOmrade does not delete the list rows that point at it.
            HasRequired(a => a.AdwArtbestamning).WithMany(b => b.AdwArtListor).HasForeignKey(c => c.ArtbestId).WillCascadeOnDelete(false);
            HasRequired(a => a.AdwArtlistaOmrade).WithMany(b => b.AdwArtLista).HasForeignKey(c => c.AdwArtlistaOmradeId).WillCascadeOnDelete(false);
        }
    }
}
