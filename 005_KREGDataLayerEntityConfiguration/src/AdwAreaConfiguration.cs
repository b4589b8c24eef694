/*
 * Maps the area entity onto table ADW_AREA with a caller-supplied key and two optional text
 * columns. The no-argument constructor chains into the schema constructor with "dbo", so both
 * build the same mapping.
 */
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwAreaConfiguration : EntityTypeConfiguration<KREG.Models.AdwArea>
    {
        public AdwAreaConfiguration() : this("dbo")
        {
        }


        public AdwAreaConfiguration(string schema)
        {
            ToTable("ADW_AREA", schema);
            HasKey(x => x.AreaId);
            // Key generation is switched off, so every new area must carry its AREA_ID before
            // insert, and a repeated value fails on the primary key.
            Property(x => x.AreaId).HasColumnName("AREA_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.AreaNamn).HasColumnName("AREA_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.AreaKod).HasColumnName("AREA_KOD").HasColumnType("nvarchar").IsOptional().HasMaxLength(5);
        }
    }
}
