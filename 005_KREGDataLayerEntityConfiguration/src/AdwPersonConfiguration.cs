/*
 * Maps AdwPerson to ADW_PERSON and links it many-to-many with AdwRoll through the join table
 * ADW_ROLLPERSON, which has no entity class. EF writes and deletes join rows as roles are added to
 * or removed from the AdwRolls and AdwPersoner collections.
 */
namespace KREG.DataLayer.EntityConfigurations
{
    using KREG.Models;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    public class AdwPersonConfiguration : EntityTypeConfiguration<AdwPerson>
    {
        public AdwPersonConfiguration() : this("dbo")
        {
        }

        public AdwPersonConfiguration(string schema)
        {
            ToTable("ADW_PERSON", schema);
            HasKey(x => x.PersId);

            Property(x => x.PersId).HasColumnName(@"PERS_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.PersFnamn).HasColumnName(@"PERS_FNAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.PersEnamn).HasColumnName(@"PERS_ENAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            // SQL datetime cannot hold dates before 1753, so a DateTime.MinValue here fails to
            // save; null is allowed.
            Property(x => x.PersSenastaktiv).HasColumnName(@"PERS_SENASTAKTIV").HasColumnType("datetime").IsOptional();
            Property(x => x.PersAnvid).HasColumnName(@"PERS_ANVID").HasColumnType("nvarchar").IsOptional().HasMaxLength(50);
            Property(x => x.Tillganglig).HasColumnName(@"PERS_TILLGANGLIG").HasColumnType("nvarchar").IsOptional().HasMaxLength(1);

            // Many to many mapping
            HasMany(t => t.AdwRolls)
                .WithMany(t => t.AdwPersoner)
                .Map(m => 
                {
                    // The join table goes in "dbo" whatever schema the constructor received.
                    // PERS_ID refers to this person and ROLL_ID to the role.
                    m.ToTable("ADW_ROLLPERSON", "dbo");
                    m.MapLeftKey("PERS_ID");
                    m.MapRightKey("ROLL_ID");
                });

        }
    }
}
