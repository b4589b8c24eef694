/*
 * Maps AdwProgram to ADW_PROGRAM, using "dbo" unless a schema is passed, with a non-generated int
 * key PROG_ID and a nullable name of at most 40 characters.
 */
namespace KREG.DataLayer.EntityConfigurations
{
    using KREG.Models;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    public class AdwProgramConfiguration : EntityTypeConfiguration<AdwProgram>
    {
        public AdwProgramConfiguration() : this("dbo")
        {
        }

        public AdwProgramConfiguration(string schema)
        {
            ToTable("ADW_PROGRAM", schema);
            HasKey(x => x.ProgId);

            // The caller must assign ProgId before insert, since the database does not generate
            // it.
            Property(x => x.ProgId).HasColumnName(@"PROG_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.ProgNamn).HasColumnName(@"PROG_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
        }
    }
}
