/*
 * Maps KregKommentar onto KREG_KOMMENTAR. It sets the scalar columns with their types, lengths and
 * nullability, a required AdwPerson, and two many-to-many links to the KregResor and
 * KregOmgivningsData collections through join tables. The join to individual samples is configured
 * from the other side, in KregIndividProvConfiguration, so the navigation property names must
 * match between the two files.
 */
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregKommentarConfiguration : EntityTypeConfiguration<KregKommentar>
    {
        public KregKommentarConfiguration()
            : this("dbo")
        { }

        public KregKommentarConfiguration(string schema)
        {
            ToTable("KREG_KOMMENTAR", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.KulId).HasColumnName("KUL_ID").HasColumnType("int").IsRequired();
            // Parent_Id and Parent_Table together identify an owning row by its ID and table name.
            // This configuration declares no relationship for them.
            Property(x => x.ParentId).HasColumnName("Parent_Id").HasColumnType("int").IsRequired();
            // Setting HasMaxLength(100) on an nvarchar column produces nvarchar(100). Kommentar
            // below becomes a nullable nvarchar(500).
            Property(x => x.ParentTable).HasColumnName("Parent_Table").HasColumnType("nvarchar").IsRequired().HasMaxLength(100);
            Property(x => x.Kommentar).HasColumnName("Kommentar").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            Property(x => x.Datum).HasColumnName("Datum").HasColumnType("datetime").IsRequired();
            Property(x => x.PersId).HasColumnName("Pers_ID").HasColumnType("int").IsRequired();
            Property(x => x.KonKommentarSubTyp).HasColumnName("SubTyp").HasColumnType("int").IsOptional();

            HasRequired(a => a.AdwPerson).WithMany(b => b.KregKommentarer).HasForeignKey(c => c.PersId).WillCascadeOnDelete(false);

            HasMany(t => t.KregResor)
                .WithMany(t => t.KregKommentarer)
                .Map(m =>
                        {
                            m.ToTable("KREG_RESA_KOMMENTAR", "dbo");
                            // Here the comment is the entity being configured, so it provides the
                            // left key, Kommentar_ID. In KregIndividProvConfiguration the comment
                            // is the right key instead.
                            m.MapLeftKey("Kommentar_ID");
                            m.MapRightKey("Resa_ID");
                        });

            HasMany(t => t.KregOmgivningsData)
                .WithMany(t => t.KregKommentarer)
                .Map(m =>
                        {
                            m.ToTable("KREG_OMGIVNINGS_DATA_KOMMENTAR", "dbo");
                            m.MapLeftKey("Kommentar_ID");
                            m.MapRightKey("Omgivnings_data_ID");
                        });
        }
    }
}
