/*
 * Maps KregMalbild to the KREG_MALBILD table for Entity Framework 6. Each row belongs to one
 * KregIndividProv and refers to one AdwIndProvMalbild. It stores Provtagna, the Uppfylld flag, a
 * MinKlass to MaxKlass range, UndersokningsNamn and the SammansattUndersokning flag. All columns
 * except MaxKlass are NOT NULL.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregMalbildConfiguration : EntityTypeConfiguration<KregMalbild>
    {
        public KregMalbildConfiguration() : this("dbo") { }

        public KregMalbildConfiguration(string schema)
        {
            ToTable("KREG_MALBILD", schema);

            HasKey(x => x.Id);

            // Identity key: the database fills it in on insert.
            Property(x => x.Id)
                   .HasColumnName("ID")
                   .HasColumnType("int")
                   .IsRequired()
                   .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Provtagna)
                   .HasColumnName("PROVTAGNA")
                   .HasColumnType("int")
                   .IsRequired();
            // IsRequired makes this bit column NOT NULL, so every row carries an explicit true or
            // false.
            Property(x => x.Uppfylld)
                 .HasColumnName("UPPFYLLD")
                 .HasColumnType("bit")
                 .IsRequired();
            Property(x => x.AdwIndProvMalbildId)
                   .HasColumnName("ADW_INDPROVMALBILD_ID")
                   .HasColumnType("int")
                   .IsRequired();
            Property(x => x.KregIndividProvId)
                  .HasColumnName("KREG_INDIVIDPROV_ID")
                  .HasColumnType("int")
                  .IsRequired();
            Property(x => x.MinKlass)
                  .HasColumnName("MIN_KLASS")
                  .HasColumnType("int")
                  .IsRequired();
            // MaxKlass is the only optional column in this mapping, while MinKlass must always be
            // present.
            Property(x => x.MaxKlass)
                  .HasColumnName("MAX_KLASS")
                  .HasColumnType("int")
                  .IsOptional();
            // A required nvarchar(50): a null name, or one longer than 50 characters, fails
            // validation when saving.
            Property(x => x.UndersokningsNamn)
                .HasColumnName("UNDERSOKNINGSNAMN")
                .HasColumnType("nvarchar")
                .IsRequired()
                .HasMaxLength(50);
            Property(x => x.SammansattUndersokning)
                .HasColumnName("SAMMANSATT_UNDERSOKNING")
                .HasColumnType("bit")
                .IsRequired();

            // Deleting a KregIndividProv removes its Malbild rows along with it.
            HasRequired(a => a.KregIndividProv)
            .WithMany(b => b.KregMalbilder)
            .HasForeignKey(c => c.KregIndividProvId)
            .WillCascadeOnDelete(true);

            // This link does not cascade, so an AdwIndProvMalbild cannot be deleted while Malbild
            // rows still refer to it.
            HasRequired(a => a.AdwIndProvMalbild)
           .WithMany(b => b.KregMalbilder)
           .HasForeignKey(c => c.AdwIndProvMalbildId)
           .WillCascadeOnDelete(false);
        }
    }
}
