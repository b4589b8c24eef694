/*
 * Maps the KregFiske entity to the KREG_FISKE table with the Entity Framework 6 fluent API. The
 * constructor names the table and key and gives each scalar property its column name, SQL type and
 * nullability. It then ties the foreign-key properties to their navigation properties and sets up
 * two many-to-many link tables. The settings take effect when an instance is added to a
 * DbModelBuilder's configurations and the model is built. The scalar and relationship mappings use
 * the same foreign-key properties, so their nullability has to agree: optional keys pair with
 * HasOptional and the required planner key pairs with HasRequired.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Common.Enums;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregFiskeConfiguration : EntityTypeConfiguration<KregFiske>
    {
        /// <summary>
        /// Without an argument, the table is placed in the dbo schema.
        /// </summary>
        public KregFiskeConfiguration() : this("dbo") { }
        
        public KregFiskeConfiguration(string schema)
        {
            // The schema argument applies only to this table. The two link tables below name dbo
            // explicitly, so with any other schema the entity and its link tables sit in different
            // schemas.
            ToTable("KREG_FISKE", schema);
            HasKey(x => x.Id);
            // Identity makes the database assign the key on insert. Entity Framework leaves Id out
            // of the INSERT and reads the generated value back into the entity after SaveChanges.
            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity); // PK, int, not null
            Property(x => x.KulId).HasColumnName("KULID").HasColumnType("int").IsOptional();                // int, null
            // A string property stored as nvarchar with a length of 40. The 40 also becomes the
            // MaxLength facet in the model Entity Framework builds.
            Property(x => x.Namn).HasColumnName("NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40); 
            Property(x => x.Ar).HasColumnName("AR").HasColumnType("int").IsOptional();                // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.AreaId).HasColumnName("AREA_ID").HasColumnType("int").IsOptional();                // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.SyfteId).HasColumnName("SYFTE_ID").HasColumnType("int").IsOptional();                // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.ArsundersokningId).HasColumnName("ARSUNDERSOKNING_ID").HasColumnType("int").IsOptional();                // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.RedId).HasColumnName("RED_ID").HasColumnType("int").IsOptional();                // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.RedgrundtypId).HasColumnName("REDGRUNDTYP_ID").HasColumnType("int").IsOptional();                // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.RedskapsdetaljnivaId).HasColumnName("REDSKAPSDETALJNIVA_ID").HasColumnType("int").IsOptional();                // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.LgrstdId).HasColumnName("LGRSTD_ID").HasColumnType("int").IsOptional();                // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.Sjukkontroll).HasColumnName("SJUKKONTROLL").HasColumnType("bit").IsOptional(); // bit
            Property(x => x.Redskapsskada).HasColumnName("REDSKAPSSKADA").HasColumnType("bit").IsOptional(); // bit
            Property(x => x.Substrat).HasColumnName("SUBSTRAT").HasColumnType("bit").IsOptional(); // bit
            Property(x => x.Vegetation).HasColumnName("VEGETATION").HasColumnType("bit").IsOptional(); // bit
            Property(x => x.UpprepadeProv).HasColumnName("UPPREPADE_PROV").HasColumnType("bit").IsOptional(); // bit
            Property(x => x.Storning).HasColumnName("STORNING").HasColumnType("bit").IsOptional(); // bit
            Property(x => x.ProgId).HasColumnName("PROG_ID").HasColumnType("int").IsOptional();                // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.FisketypId).HasColumnName("FISKETYP_ID").HasColumnType("int").IsOptional();                // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.TidtypId).HasColumnName("TIDTYP_ID").HasColumnType("int").IsOptional();                // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.UpphovsrattId).HasColumnName("UPPHOVSRATT_ID").HasColumnType("int").IsOptional();                // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.UplanId).HasColumnName("UPLAN_ID").HasColumnType("int").IsOptional();                // Abstract Type: System.Int32 Primitive Type: Int32
            // Column names here differ from the property names: AdwPersonKontrollantId is stored
            // in KONTROLLANT_ID. Renaming the property keeps the column, while editing the string
            // changes which column is read and written.
            Property(x => x.AdwPersonKontrollantId).HasColumnName("KONTROLLANT_ID").HasColumnType("int").IsOptional();     // Abstract Type: System.Int32 Primitive Type: Int32
            Property(x => x.AdwPersonYrkesfiskareId).HasColumnName("YRKESFISKARE_ID").HasColumnType("int").IsOptional();   // Abstract Type: System.Int32 Primitive Type: Int32
            // Status is required and stored as an int, so the column is created NOT NULL.
            Property(x => x.Status).HasColumnName("STATUS").HasColumnType("int").IsRequired();
            Property(x => x.AdwFiskeMallId).HasColumnName("FISKEMALL_ID").HasColumnType("int").IsOptional();             // Abstract Type: System.Int32 Primitive Type: Int32

            // Required to match the HasRequired relationship to the planning person below, so
            // every fishing record must point at an existing row.
            Property(x => x.PlaneratAvPersonId).HasColumnName("PLANERAT_AV_PERSON_ID").HasColumnType("int").IsRequired();    // Abstract Type: System.Int32 Primitive Type: Int32

            // The enum is stored as its underlying integer value. Renumbering or reordering
            // Undersokningstyp members would change the meaning of rows already saved.
            Property(x => x.Undersokningstyp).HasColumnName("UNDERSOKNINGSTYP").HasColumnType("int").IsRequired(); //Abstract Type: KREG.Common.Enums.Undersokningstyp, Primitive Type: Int32
            Property(x => x.FangstUtanVikt).HasColumnName("FANGST_UTAN_VIKT").HasColumnType("bit").IsOptional();   // bit
            Property(x => x.FangstviktIGram).HasColumnName("FANGSTVIKT_I_GRAM").HasColumnType("bit").IsOptional();   // bit
            // None of these relationships cascade, so the generated foreign keys carry no ON
            // DELETE CASCADE. Deleting a referenced row does not delete the fishing records that
            // use it, and the database rejects that delete while any record still points at it.
            HasOptional(a => a.AdwFiskeMall).WithMany(b => b.KregFisken).HasForeignKey(c => c.AdwFiskeMallId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwArea).WithMany(b => b.KregFisken).HasForeignKey(c => c.AreaId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwFisketyp).WithMany(b => b.KregFisken).HasForeignKey(c => c.FisketypId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwLangdstandard).WithMany(b => b.KregFisken).HasForeignKey(c => c.LgrstdId).WillCascadeOnDelete(false);
            // Each person-related relationship names its own inverse collection. This keeps the
            // Upphovsrätt, Kontrollant, Yrkesfiskare and planner links as separate foreign keys
            // rather than one shared association.
            HasOptional(a => a.AdwPersonUpphovsrätt).WithMany(b => b.KregFiskenUpphovsrätt).HasForeignKey(c => c.UpphovsrattId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwProgram).WithMany(b => b.KregFisken).HasForeignKey(c => c.ProgId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwRedskap).WithMany(b => b.KregFisken).HasForeignKey(c => c.RedId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwRedskapsdetaljniva).WithMany(b => b.KregFisken).HasForeignKey(c => c.RedskapsdetaljnivaId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwRedskapsgrundtyp).WithMany(b => b.KregFisken).HasForeignKey(c => c.RedgrundtypId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwSyfte).WithMany(b => b.KregFisken).HasForeignKey(c => c.SyfteId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwArsUndersokning).WithMany(b => b.KregFisken).HasForeignKey(c => c.ArsundersokningId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwTidtyp).WithMany(b => b.KregFisken).HasForeignKey(c => c.TidtypId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwUndersokplan).WithMany(b => b.KregFisken).HasForeignKey(c => c.UplanId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwPersonKontrollant).WithMany(b => b.KregFiskenKontrollant).HasForeignKey(c => c.AdwPersonKontrollantId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwPersonYrkesfiskare).WithMany(b => b.KregYrkesfiskare).HasForeignKey(c => c.AdwPersonYrkesfiskareId).WillCascadeOnDelete(false);
            // The only required relationship here: PlaneratAvPersonId must hold an existing key
            // when the entity is saved.
            HasRequired(a => a.AdwPlaneratAvPerson).WithMany(b => b.KregFiskenPlaneratAvPerson).HasForeignKey(c => c.PlaneratAvPersonId).WillCascadeOnDelete(false);
            // Many-to-many link to comments through a table that holds only the two keys, with no
            // entity class of its own. Entity Framework inserts and deletes link rows as the
            // KregKommentarer collection changes.
            HasMany(t => t.KregKommentarer).WithMany(t => t.KregFisken).Map(m => {
                m.ToTable("KREG_FISKE_KOMMENTAR", "dbo");
                // The left key holds this entity's Id and the right key holds the comment's Id.
                m.MapLeftKey("Fiske_ID");
                m.MapRightKey("Kommentar_ID");
            });

            // Same link-table pattern for catch types. Changes to AdwFangsttyper become inserts
            // and deletes of rows in this table.
            HasMany(t => t.AdwFangsttyper).WithMany(t => t.Fisken).Map(m => {
                m.ToTable("KREG_FISKE_ADW_FANGSTYP", "dbo");
                m.MapLeftKey("Fiske_ID");
                m.MapRightKey("Fangsttyp_ID");
            });
        }
    }
}
