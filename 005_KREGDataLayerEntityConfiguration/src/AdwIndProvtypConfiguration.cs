/*
 * Maps AdwIndProvtyp onto ADW_INDPROVTYP in the given schema (dbo by default), with every column
 * prefixed IPROVTYP_. Rows here are referenced by AdwIndProvMalbild with cascade delete. They are
 * also joined many-to-many to AdwMetodind.
 */
using System.Data.Entity.ModelConfiguration;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwIndProvtypConfiguration : EntityTypeConfiguration<AdwIndProvtyp>
    {
        public AdwIndProvtypConfiguration() : this("dbo")
        {

        }

        public AdwIndProvtypConfiguration(string schema)
        {

            ToTable("ADW_INDPROVTYP", schema);
            HasKey(x => x.Id);
            // The Id property maps to IPROVTYP_ID and is assigned by the application rather than
            // the database.
            Property(x => x.Id).HasColumnName("IPROVTYP_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.Namn).HasColumnName("IPROVTYP_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.Info).HasColumnName("IPROVTYP_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            // A maximum length of 1 limits Spec to a single character.
            Property(x => x.Spec).HasColumnName("IPROVTYP_SPEC").HasColumnType("nvarchar").IsOptional().HasMaxLength(1);
            Property(x => x.Analys).HasColumnName("IPROVTYP_ANALYS").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.Enhet).HasColumnName("IPROVTYP_ENHET").HasColumnType("nvarchar").IsOptional().HasMaxLength(20);
            Property(x => x.Sortering).HasColumnName("IPROVTYP_SORTERING").HasColumnType("int").IsOptional();
        }
    }
}
