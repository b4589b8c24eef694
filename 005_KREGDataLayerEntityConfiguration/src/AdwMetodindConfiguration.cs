/*
 * Maps AdwMetodind onto ADW_METODIND in the given schema (dbo by default), with three required bit
 * flags. Each method is linked many-to-many to AdwIndProvtyp and to AdwIndProvMalbild through two
 * join tables.
 */
using System.Data.Entity.ModelConfiguration;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwMetodindConfiguration : EntityTypeConfiguration<AdwMetodind>
    {
        public AdwMetodindConfiguration() : this("dbo")
        {

        }

        public AdwMetodindConfiguration(string schema)
        {

            ToTable("ADW_METODIND", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.MetodNamn).HasColumnName("METOD_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.MetodInfo).HasColumnName("METOD_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            Property(x => x.Aktuell).HasColumnName("AKTUELL").HasColumnType("bit").IsRequired();
            Property(x => x.Konsfordelad).HasColumnName("KONSFORDELAD").HasColumnType("bit").IsRequired();
            Property(x => x.Kreg).HasColumnName("KREG").HasColumnType("bit").IsRequired();
      
            // Left keys refer to the AdwMetodind side and right keys to the other entity. So each
            // ADW_METOD_INDPROVTYP row pairs a Metod_Id with an IndProvtyp_Id.
            this.HasMany(i => i.AdwIndProvtyper)
               .WithMany(i => i.AdwMetodindivider)
               .Map(m =>
               {
                   // Both join tables are fixed to dbo and do not follow the schema passed to the
                   // constructor.
                   m.ToTable("ADW_METOD_INDPROVTYP", "dbo");
                   m.MapLeftKey("Metod_Id");
                   m.MapRightKey("IndProvtyp_Id");
               });

            this.HasMany(i => i.AdwIndProvMalbilder)
               .WithMany(i => i.AdwMetodindivider)
               .Map(m =>
               {
                   // Each row pairs a Metod_Id with the key of an AdwIndProvMalbild, stored in a
                   // column named IndProvtyp_Id.
                   m.ToTable("ADW_METOD_MALBILD", "dbo");
                   m.MapLeftKey("Metod_Id");
                   m.MapRightKey("IndProvtyp_Id");
               });
        }
    }
}
