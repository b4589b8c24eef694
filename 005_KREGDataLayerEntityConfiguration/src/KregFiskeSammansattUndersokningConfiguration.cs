/*
 * Maps KregFiskeSammanasattUndersokning to table KREG_FISKE_SAMMANSATTUNDERSOKNING. This is a join
 * between KregFiske and KregSammansattUndersokning that also stores extra columns about the linked
 * record. The key is the pair of both foreign keys, both relationships cascade on delete, and the
 * schema defaults to "dbo".
 */
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregFiskeSammansattUndersokningConfiguration : EntityTypeConfiguration<KregFiskeSammanasattUndersokning>
    {
        public KregFiskeSammansattUndersokningConfiguration() : this("dbo") { }

        public KregFiskeSammansattUndersokningConfiguration(string schema)
        {
            ToTable("KREG_FISKE_SAMMANSATTUNDERSOKNING", schema);
            // A given KregFiske can be linked to a given KregSammansattUndersokning only once.
            HasKey(t => new { t.FiskeId, t.SammansattUndersokningId });
            Property(x => x.FiskeId).HasColumnName("Fiske_ID").HasColumnType("int").IsRequired();
            Property(x => x.SammansattUndersokningId).HasColumnName("SammansattUndersokning_ID").HasColumnType("int").IsRequired();
            // KulId, AR and Additiv are required. Only Namn may be null, and it holds up to 40
            // characters.
            Property(x => x.SammansattUndersokningKulId).HasColumnName("SammansattUndersokning_KulId").HasColumnType("int").IsRequired();
            Property(x => x.SammansattUndersokningNamn).HasColumnName("SammansattUndersokning_Namn").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.SammansattUndersokningAr).HasColumnName("SammansattUndersokning_AR").HasColumnType("int").IsRequired();
            Property(x => x.Additiv).HasColumnName("Additiv").HasColumnType("bit").IsRequired();
            // Both sides cascade, so deleting either parent deletes its link rows here.
            HasRequired(a => a.KregSammansattUndersokning)
                .WithMany(b => b.KregFiskeSamannasattUndersokning)
                .HasForeignKey(c => c.SammansattUndersokningId)
                .WillCascadeOnDelete(true);
            HasRequired(a => a.KregFiske)
                .WithMany(b => b.KregFiskeSamannasattUndersokning)
                .HasForeignKey(c => c.FiskeId)
                .WillCascadeOnDelete(true);
        }
    }
}
