/*
 * Maps the KregBifangst entity to the KREG_BIFANGST table for Entity Framework 6, with an identity
 * key. Each row must reference one KregReseObservation and one AdwArtbestamning. The parameterless
 * constructor uses the schema "dbo".
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregBifangstConfiguration : EntityTypeConfiguration<KregBifangst>
    {
        public KregBifangstConfiguration() : this("dbo")
        {
        }

        public KregBifangstConfiguration(string schema)
        {
            ToTable("KREG_BIFANGST", schema);
            HasKey(x => x.Id);

            // Id is an Identity column, so the database assigns it on insert and EF reads the
            // value back into the entity.
            Property(x => x.Id).HasColumnName(@"ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.KregReseObservationId).HasColumnName(@"KregReseObservation_ID").HasColumnType("int").IsRequired();
            Property(x => x.Antal).HasColumnName(@"Antal").HasColumnType("int").IsRequired();
            // ArtbestId is required, and its relationship below has cascade off. An
            // AdwArtbestamning that still has bifangst rows cannot be deleted until those rows are
            // removed or repointed.
            Property(x => x.ArtbestId).HasColumnName(@"Artbest_ID").HasColumnType("int").IsRequired();

            // Foreign keys
            HasRequired(a => a.AdwArtbestamning)
                .WithMany(b => b.KregBifangsts)
                .HasForeignKey(c => c.ArtbestId)
                .WillCascadeOnDelete(false);

            // Cascade on: deleting a KregReseObservation also deletes its KregBifangst rows, in
            // the database and among tracked entities.
            HasRequired(a => a.KregReseObservation)
                .WithMany(b => b.KregBifangster)
                .HasForeignKey(c => c.KregReseObservationId)
                .WillCascadeOnDelete(true);
        }
    }
}
