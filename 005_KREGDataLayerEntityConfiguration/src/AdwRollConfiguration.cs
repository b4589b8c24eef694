/*
 * Maps AdwRoll to ADW_ROLL with a caller-assigned int key and nullable name and info columns of 50
 * and 500 characters.
 */
namespace KREG.DataLayer.EntityConfigurations
{
    using KREG.Models;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    public class AdwRollConfiguration : EntityTypeConfiguration<AdwRoll>
    {
        public AdwRollConfiguration() : this("dbo")
        {
        }

        public AdwRollConfiguration(string schema)
        {
            ToTable("ADW_ROLL", schema);
            // The role's link to persons through ADW_ROLLPERSON is configured in
            // AdwPersonConfiguration, so this class maps only the role's own columns.
            HasKey(x => x.RollId);

            Property(x => x.RollId).HasColumnName(@"ROLL_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.RollNamn).HasColumnName(@"ROLL_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(50);
            Property(x => x.RollInfo).HasColumnName(@"ROLL_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
        }
    }
}
