/*
 * Maps KregOmgivningsDataParameter onto the KREG_OMGIVNINGS_DATA_PARAMETER table for Entity
 * Framework 6, fixing column names and SQL types and linking each row to one parent
 * KregOmgivningsData and one AdwOmgivningsdatatyp. The parameterless constructor delegates to the
 * schema overload with dbo.
 */
using KREG.Models;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregOmgivningsDataParameterConfiguration : EntityTypeConfiguration<KregOmgivningsDataParameter>
    {
        public KregOmgivningsDataParameterConfiguration() : this("dbo")
        {

        }

        /// <summary>
        /// Passing a schema other than dbo puts the same table under that schema, and every column
        /// and key rule stays the same.
        /// </summary>
        public KregOmgivningsDataParameterConfiguration(string schema)
        {
            ToTable("KREG_OMGIVNINGS_DATA_PARAMETER", schema);

            HasKey(x => x.Id);

            Property(x => x.Id)
                .HasColumnName("ID")
                .HasColumnType("int")
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            Property(x => x.OmgivningsdataId)
                .HasColumnName("Omgivningsdata_ID")
                .HasColumnType("int")
                .IsRequired();

            Property(x => x.OmgdtypId)
                .HasColumnName("Omgdtyp_ID")
                .HasColumnType("int")
                .IsRequired();

            // numeric(10,2) holds at most eight digits before the decimal point and two after, so
            // 12345678.99 fits while 123456789.5 overflows.
            Property(x => x.Varde)
                .HasColumnName("Varde")
                .HasColumnType("numeric")
                .IsOptional()
                .HasPrecision(10, 2);

            Property(x => x.Status)
                .HasColumnName("Status")
                .HasColumnType("int")
                .IsOptional();

            // Relationships
            HasRequired(a => a.AdwOmgivningsdatatyp)
                .WithMany(b => b.KregOmgivningsDataParameters)
                .HasForeignKey(c => c.OmgdtypId)
                .WillCascadeOnDelete(false);

            // Only the parent link cascades: deleting a KregOmgivningsData deletes its parameters,
            // whereas the AdwOmgivningsdatatyp link above does not.
            HasRequired(a => a.KregOmgivningsData)
                .WithMany(b => b.KregOmgivningsDataParametrar)
                .HasForeignKey(c => c.OmgivningsdataId)
                .WillCascadeOnDelete(true);
        }
    }
}
