/*
 * Maps AdwGonadstatusTyp onto ADW_GONADSTATUSTYP in the given schema, with dbo as the default. It
 * is the principal side of the optional relationship configured for AdwGonadstatus.
 */
using System.Data.Entity.ModelConfiguration;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwGonadstatusTypConfiguration : EntityTypeConfiguration<AdwGonadstatusTyp>
    {
        public AdwGonadstatusTypConfiguration() : this("dbo")
        {

        }

        public AdwGonadstatusTypConfiguration(string schema)
        {

            ToTable("ADW_GONADSTATUSTYP", schema);
            HasKey(x => x.Id);
            // Key values come from the application, not the database. As the primary key, the
            // column is non-nullable even without IsRequired.
            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.GonsTypNamn).HasColumnName("GONSTYP_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.GonsTypInfo).HasColumnName("GONSTYP_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            Property(x => x.GonsTypSortering).HasColumnName("GONSTYP_SORTERING").HasColumnType("int").IsOptional();
        }
    }
}
