/*
 * Maps a one-table entity holding a database version string and an update timestamp onto
 * KREG_DBINFO.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{


  public class KregDbinfoConfiguration
        : EntityTypeConfiguration<KregDbinfo>
  {
    public KregDbinfoConfiguration()
        : this("dbo")
    {
    }

    public KregDbinfoConfiguration(string schema)
    {
      ToTable("KREG_DBINFO", schema);
      HasKey(x => x.Id);

      Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
      // Both columns are optional, and the version string is limited to 50 characters.
      Property(x => x.DbVersion).HasColumnName("DB_VERSION").HasColumnType("nvarchar").IsOptional().HasMaxLength(50);
      Property(x => x.DbUppdaterad).HasColumnName("DB_UPPDATERAD").HasColumnType("datetime").IsOptional();
    }
  }
}
