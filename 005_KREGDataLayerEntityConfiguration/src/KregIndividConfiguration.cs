/*
 * Maps the KregIndivid entity to KREG_INDIVID with the Entity Framework 6 fluent API. It sets
 * column names, types and nullability for each scalar property, then links each individual to
 * exactly one batch, exactly one individual sample and an optional gonad status. Comments attach
 * through a separate link table.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregIndividConfiguration : EntityTypeConfiguration<KregIndivid>
    {
        public KregIndividConfiguration() : this("dbo") { }
        
        public KregIndividConfiguration(string schema)
        {
            ToTable("KREG_INDIVID", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity); // PK, int, not null
            Property(x => x.IndividprovId).HasColumnName("Individprov_ID").HasColumnType("int").IsRequired();                // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.BatchId).HasColumnName("Batch_ID").HasColumnType("int").IsRequired();                // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.LopNummer).HasColumnName("Lopnummer").HasColumnType("int").IsOptional();                // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.GonadStatusId).HasColumnName("Gonadstatus_ID").HasColumnType("int").IsOptional();                // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.Additiv).HasColumnName("Additiv").HasColumnType("bit").IsOptional(); // bit
            // Only the column name is set, so the column's type and nullability follow from the
            // property's CLR type by convention.
            Property(x => x.Guid).HasColumnName("Guid");
            Property(x => x.DefaultAldersstrukturKombinationAccepted).HasColumnName("DefaultAldersstrukturKombinationAccepted").HasColumnType("bit").IsOptional();

            // The batch link does not cascade, so the database rejects deleting a batch while
            // individuals still reference it.
            HasRequired(a => a.KregBatch).WithMany(b => b.KregIndivider).HasForeignKey(c => c.BatchId).WillCascadeOnDelete(false);
            // Unlike the batch link, this one cascades: deleting an individual sample also deletes
            // its individuals, both in the database and among those Entity Framework already
            // tracks.
            HasRequired(a => a.KregIndividProv).WithMany(b => b.KregIndivider).HasForeignKey(c => c.IndividprovId).WillCascadeOnDelete(true);
            HasOptional(a => a.AdwGonadstatus).WithMany(b => b.KregIndivider).HasForeignKey(c => c.GonadStatusId).WillCascadeOnDelete(false);
            HasMany(t => t.KregKommentarer).WithMany(t => t.KregIndivider).Map(m => {
                // The link table is fixed to dbo whatever schema the constructor received.
                // Individ_ID holds this entity's key and Kommentar_ID holds the comment's key.
                m.ToTable("KREG_INDIVID_KOMMENTAR", "dbo");
                m.MapLeftKey("Individ_ID");
                m.MapRightKey("Kommentar_ID");
            });

        }
    }
}
