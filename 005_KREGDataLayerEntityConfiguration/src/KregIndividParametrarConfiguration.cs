/*
 * Maps KregIndividParametrar to table KREG_INDIVID_PARAMETER, where each row holds one optional
 * value for a KregIndivid and an AdwIndProvtyp. The schema defaults to "dbo".
 */
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregIndividParametrarConfiguration : EntityTypeConfiguration<KregIndividParametrar>
    {
        public KregIndividParametrarConfiguration() : this("dbo") { }

        public KregIndividParametrarConfiguration(string schema)
        {
            ToTable("KREG_INDIVID_PARAMETER", schema);
            // Id has no explicit property mapping, so its column name and value generation follow
            // EF conventions.
            HasKey(x => x.Id);
            Property(x => x.IndividId).HasColumnName("Individ_ID").HasColumnType("int").IsRequired();
            Property(x => x.ParameterTypId).HasColumnName("ParameterTyp_ID").HasColumnType("int").IsRequired();
            // numeric(10,3) keeps three decimals and up to seven integer digits, for example
            // 1234567.891.
            Property(x => x.ParameterTypVarde).HasColumnName("Varde").HasColumnType("numeric").IsOptional().HasPrecision(10, 3);
            // Deleting a KregIndivid removes its parameter rows. Deleting an AdwIndProvtyp that is
            // still referenced here is refused by the foreign key.
            HasRequired(a => a.KregIndivid)
                .WithMany(b => b.KregIndividParametrar)
                .HasForeignKey(c => c.IndividId)
                .WillCascadeOnDelete(true);
            HasRequired(a => a.AdwIndProvtyp)
                .WithMany(b => b.KregIndividParametrarar)
                .HasForeignKey(c => c.ParameterTypId)
                .WillCascadeOnDelete(false);
        }
    }
}
