/*
 * Maps the biological sample entity onto the KREG_BIOLOGISKT_PROV table with Entity Framework's
 * fluent configuration, in the schema passed to the constructor or in dbo by default. The
 * constructor names the table, sets the key and column types, declares four foreign-key
 * relationships and adds a many-to-many link to comments through a separate join table.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{


  public class KregBiologisktProvConfiguration
        : EntityTypeConfiguration<KregBiologisktProv>
  {
    /// <summary>
    /// Calls the schema constructor with "dbo".
    /// </summary>
    public KregBiologisktProvConfiguration()
        : this("dbo")
    {
    }

    public KregBiologisktProvConfiguration(string schema)
    {
      ToTable("KREG_BIOLOGISKT_PROV", schema);
      HasKey(x => x.Id);

      // The database generates the key on insert, so Entity Framework sends no ID and reads the
      // new value back.
      Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
      Property(x => x.ReseObservationId).HasColumnName("ReseObservation_ID").HasColumnType("int").IsRequired();
      Property(x => x.RedskapDetaljId).HasColumnName("RedskapDetalj_ID").HasColumnType("int").IsOptional();
      Property(x => x.ArtId).HasColumnName("Art_ID").HasColumnType("int").IsRequired();
      // A precision of 18 and a scale of 3 keep three decimal places, leaving up to 15 digits
      // before the point.
      Property(x => x.Provvikt).HasColumnName("Provvikt").HasColumnType("decimal").IsOptional().HasPrecision(18, 3);
      Property(x => x.Stickprov).HasColumnName("Stickprov").HasColumnType("int").IsOptional();
      Property(x => x.Status).HasColumnName("Status").HasColumnType("int").IsRequired();
      Property(x => x.ViktArberaknad).HasColumnName("Vikt_Ar_Beraknad").HasColumnType("bit").IsOptional();
      Property(x => x.FangsttypId).HasColumnName("Fangsttyp_Id").HasColumnType("int").IsRequired();
      Property(x => x.Totalvikt).HasColumnName("Totalvikt").HasColumnType("decimal").IsOptional().HasPrecision(18, 3);
      Property(x => x.Totalantal).HasColumnName("Totalantal").HasColumnType("int").IsOptional();

      // Foreign keys
      HasOptional(r => r.AdwRedskapDetalj).WithMany(b => b.KregBiologiskaProver).HasForeignKey(c => c.RedskapDetaljId).WillCascadeOnDelete(false);
      HasRequired(a => a.AdwArtbestamning).WithMany(b => b.KregBiologiskaProver).HasForeignKey(c => c.ArtId).WillCascadeOnDelete(false);
      // This is the only relationship here that cascades. Deleting a ReseObservation deletes its
      // samples, while the other three relationships do not cascade.
      HasRequired(a => a.KregReseObservation).WithMany(b => b.KregBiologiskaProver).HasForeignKey(c => c.ReseObservationId).WillCascadeOnDelete(true);
      HasRequired(a => a.AdwFangstyp).WithMany(b => b.KregBiologiskaProv).HasForeignKey(c => c.FangsttypId).WillCascadeOnDelete(false);

      // The join table takes its schema as a fixed "dbo", not the constructor's schema.
      HasMany(t => t.KregKommentarer).WithMany(t => t.KregBiologiskaProver).Map(m =>
      {
        m.ToTable("KREG_BIOLOGISKT_PROV_KOMMENTAR", "dbo");
        // The left key holds this sample's ID and the right key holds the comment's ID.
        m.MapLeftKey("Biologiskt_prov_ID");
        m.MapRightKey("Kommentar_ID");
      });
    }
  }
}
