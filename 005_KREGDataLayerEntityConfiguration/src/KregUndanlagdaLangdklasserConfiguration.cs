/*
 * Maps KregUndanlagdaLangdklasser onto KREG_UNDANLAGDA_LANGDKLASSER, where each row holds a
 * Langdklass, an Antal and an Enhet value for one AdwArtbestamning, one KregResa and one
 * KregObservation. All seven columns are required integers. Rows are deleted with their KregResa
 * or KregObservation, while the AdwArtbestamning link does not cascade; the parameterless
 * constructor uses the dbo schema.
 */
using KREG.Models;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregUndanlagdaLangdklasserConfiguration : EntityTypeConfiguration<KregUndanlagdaLangdklasser>
    {
        public KregUndanlagdaLangdklasserConfiguration() : this("dbo")
        {

        }

        public KregUndanlagdaLangdklasserConfiguration(string schema)
        {
            ToTable("KREG_UNDANLAGDA_LANGDKLASSER", schema);

            HasKey(x => x.Id);

            Property(x => x.Id)
                .HasColumnName("ID")
                .HasColumnType("int")
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            Property(x => x.ResaId)
                .HasColumnName("Resa_ID")
                .HasColumnType("int")
                .IsRequired();

            Property(x => x.ArtId)
                .HasColumnName("Art_ID")
                .HasColumnType("int")
                .IsRequired();

            Property(x => x.ObservationId)
                .HasColumnName("Observation_ID")
                .HasColumnType("int")
                .IsRequired();

            Property(x => x.Langdklass)
                .HasColumnName("Langdklass")
                .HasColumnType("int")
                .IsRequired();

            Property(x => x.Antal)
                .HasColumnName("Antal")
                .HasColumnType("int")
                .IsRequired();

            // UndanlagdaLangdklasserEnhet is stored in column Enhet as a plain int, so this
            // mapping does not limit which values it may hold.
            Property(x => x.UndanlagdaLangdklasserEnhet)
                .HasColumnName("Enhet")
                .HasColumnType("int")
                .IsRequired();

            // Relationships
            HasRequired(a => a.AdwArtbestamning)
                .WithMany(b => b.KregUndanlagdaLangdklasser)
                .HasForeignKey(c => c.ArtId)
                .WillCascadeOnDelete(false);

            // Two cascades reach this table, one from KregResa and one from KregObservation;
            // deleting either parent removes its rows here.
            HasRequired(a => a.KregResa)
                .WithMany(b => b.KregUndanlagdaLangdklasser)
                .HasForeignKey(c => c.ResaId)
                .WillCascadeOnDelete(true);

            // A row therefore lasts only while both parents exist, and deleting whichever parent
            // goes first removes it.
            HasRequired(a => a.KregObservation)
                .WithMany(b => b.KregUndanlagdaLangdklasser)
                .HasForeignKey(c => c.ObservationId)
                .WillCascadeOnDelete(true);
        }
    }
}
