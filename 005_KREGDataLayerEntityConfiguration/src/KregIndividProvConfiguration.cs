/*
 * Maps KregIndividProv onto table KREG_INDIVID_PROV for Entity Framework Code First. The
 * constructor that takes a schema sets the table and key, maps each scalar property to a column
 * with its SQL type and nullability, and then declares the relationships. The parameterless
 * constructor only passes "dbo", so both constructors apply the same mapping. Settings made here
 * override what Entity Framework would otherwise infer by convention.
 */
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregIndividProvConfiguration: EntityTypeConfiguration<KregIndividProv>
    {
        public KregIndividProvConfiguration()
            : this("dbo")
        { }

        public KregIndividProvConfiguration(string schema)
        {
            ToTable("KREG_INDIVID_PROV", schema);
            HasKey(x => x.Id);

            // Because the column is an identity, the database assigns ID on insert and Entity
            // Framework reads the value back into Id, so a value set before saving is not written.
            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.FiskeId).HasColumnName("Fiske_ID").HasColumnType("int").IsOptional();
            Property(x => x.MetodikId).HasColumnName("Metodik_ID").HasColumnType("int").IsOptional();
            Property(x => x.ArtId).HasColumnName("Art_ID").HasColumnType("int").IsRequired();
            Property(x => x.AdwGonadstatusTypId).HasColumnName("GonadstatusTyp_ID").HasColumnType("int").IsOptional();
            Property(x => x.IndividInsamling).HasColumnName("IndividInsamling").HasColumnType("bit").IsRequired();

            // Foreign keys
            HasOptional(a => a.AdwAldersstruktur).WithMany(b => b.KregIndividProver).HasForeignKey(c => c.AldersstrukturId).WillCascadeOnDelete(false);
            HasRequired(a => a.AdwArtbestamning).WithMany(b => b.KregIndividProver).HasForeignKey(c => c.ArtId).WillCascadeOnDelete(false);
            // Only the KregFiske link cascades, so deleting that row also deletes its samples in
            // the database. The other relationships do not cascade, so the database will not
            // delete a referenced row while samples still point to it.
            HasOptional(a => a.KregFiske).WithMany(b => b.KregIndividProver).HasForeignKey(c => c.FiskeId).WillCascadeOnDelete(true);
            HasOptional(a => a.AdwGonadstatusTyp).WithMany(b => b.KregIndividProver).HasForeignKey(c => c.AdwGonadstatusTypId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwMetodind).WithMany(b => b.KregIndividProv).HasForeignKey(c => c.MetodikId).WillCascadeOnDelete(false);
            HasMany(t => t.KregKommentarer)
                .WithMany(t => t.KregIndividProver)
                .Map(m =>
                        {
                            m.ToTable("KREG_INDIVID_PROV_KOMMENTAR", "dbo");
                            // The left key refers to the entity being configured, KregIndividProv,
                            // and the right key refers to KregKommentar. Swapping them would store
                            // each ID in the wrong column.
                            m.MapLeftKey("Individ_prov_ID");
                            m.MapRightKey("Kommentar_ID");
                        });
            HasOptional(a => a.AdwFangstyp).WithMany(b => b.KregIndividProv).HasForeignKey(c => c.FangsttypId).WillCascadeOnDelete(false);
        }
    }
}
