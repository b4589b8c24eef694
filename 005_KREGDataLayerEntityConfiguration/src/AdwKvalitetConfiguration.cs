/*
 * Maps the AdwKvalitetsFragor entity onto ADW_KVALITES_FRAGOR in the given schema (dbo by
 * default). Each row holds a question text, an info text and an ordering number.
 */
using System.Data.Entity.ModelConfiguration;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwKvalitetConfiguration : EntityTypeConfiguration<AdwKvalitetsFragor>
    {
        public AdwKvalitetConfiguration() : this("dbo")
        {

        }

        public AdwKvalitetConfiguration(string schema)
        {

            ToTable("ADW_KVALITES_FRAGOR", schema);
            HasKey(x => x.AdwKvalitetId);
            Property(x => x.AdwKvalitetId).HasColumnName("ADW_KVALITET_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.KvalitetsText).HasColumnName("ADW_KVALITET_TEXT").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            Property(x => x.Info).HasColumnName("ADW_KVALITET_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            // SortOrder is read from ADW_KVALITET_NR. With no IsRequired or IsOptional call, its
            // nullability follows the CLR property type.
            Property(x => x.SortOrder).HasColumnName("ADW_KVALITET_NR").HasColumnType("int");
        }
    }
}
