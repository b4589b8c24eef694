/*
 * Maps AdwIndProvMalbild onto ADW_INDPROVMALBILD in the given schema (dbo by default). For one
 * AdwKon and one AdwIndProvtyp, each row describes a length-class range and a required count of
 * individuals. The range has a required minimum and an optional maximum.
 */
using System.Data.Entity.ModelConfiguration;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwIndProvMalbildConfiguration : EntityTypeConfiguration<AdwIndProvMalbild>
    {
        public AdwIndProvMalbildConfiguration() : this("dbo")
        {

        }

        public AdwIndProvMalbildConfiguration(string schema)
        {

            ToTable("ADW_INDPROVMALBILD", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.KonId).HasColumnName("KON_ID").HasColumnType("int").IsRequired();
            Property(x => x.AdwIndProvtypId).HasColumnName("INDPROVTYP_ID").HasColumnType("int").IsRequired();
            // The property names differ from the column names MIN and MAX. decimal(6,2) stores
            // values up to 9999.99, with two digits after the point.
            Property(x => x.MinLangdklass).HasColumnName("MIN").HasColumnType("decimal").IsRequired().HasPrecision(6, 2);
            Property(x => x.MaxLangdklass).HasColumnName("MAX").HasColumnType("decimal").IsOptional().HasPrecision(6, 2);
            Property(x => x.AntalIndivider).HasColumnName("ANTALINDIVIDER").HasColumnType("int").IsRequired();
            Property(x => x.Intervall).HasColumnName("INTERVALL").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.Beroende).HasColumnName("BEROENDE").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            Property(x => x.Info).HasColumnName("INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            Property(x => x.Enhet).HasColumnName("ENHET").HasColumnType("nvarchar").IsOptional().HasMaxLength(50);
      
            // Both relationships cascade: deleting an AdwIndProvtyp or AdwKon row also deletes its
            // rows here. This happens in the database and for dependents loaded in the context.
            HasRequired(a => a.AdwIndProvtyp).WithMany(b => b.AdwIndProvMalbilder).HasForeignKey(c => c.AdwIndProvtypId).WillCascadeOnDelete(true);
            HasRequired(a => a.AdwKon).WithMany(b => b.AdwIndProvMalbilder).HasForeignKey(c => c.KonId).WillCascadeOnDelete(true);
        }
    }
}
