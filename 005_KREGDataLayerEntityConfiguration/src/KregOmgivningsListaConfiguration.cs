/*
 * Maps KregOmgivningsLista onto KREG_OMGIVNINGS_DATA_LISTA, tying each row to a required KregFiske
 * and a required Omgivningsdatatyp. The parameterless constructor uses the dbo schema.
 */
using KREG.Models;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    // KregOmgivningslista
    public class KregOmgivningsListaConfiguration : EntityTypeConfiguration<KregOmgivningsLista>
    {
        public KregOmgivningsListaConfiguration() : this("dbo")
        {

        }

        public KregOmgivningsListaConfiguration(string schema)
        {
            ToTable("KREG_OMGIVNINGS_DATA_LISTA", schema);

            HasKey(x => x.Id);

            Property(x => x.Id)
                .HasColumnName("ID")
                .HasColumnType("int")
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Property names differ from the stored column names ReprObs and VittjLagg, so SQL
            // written against the table must use the column names.
            Property(x => x.CollectionOpportunity)
                .HasColumnName("ReprObs")
                .HasColumnType("int")
                .IsRequired();

            Property(x => x.ObservationType)
                .HasColumnName("VittjLagg")
                .HasColumnType("int")
                .IsRequired();

            // FiskeId, the KregFiske foreign key below, gets no Property call here, so its column
            // name and type follow EF conventions.
            Property(x => x.OmgivningsDataTypId)
                .HasColumnName("OmgDTypId")
                .HasColumnType("int")
                .IsRequired();

            // Relationships
            HasRequired(a => a.KregFiske)
                .WithMany(b => b.KregOmgivningsLista)
                .HasForeignKey(c => c.FiskeId)
                .WillCascadeOnDelete(true);

            // Deleting a KregFiske removes its list rows through the cascade above, but this link
            // never cascades from Omgivningsdatatyp.
            HasRequired(a => a.Omgivningsdatatyp)
                .WithMany(b => b.KregOmgivningslista)
                .HasForeignKey(c => c.OmgivningsDataTypId)
                .WillCascadeOnDelete(false);
        }
    }
}
