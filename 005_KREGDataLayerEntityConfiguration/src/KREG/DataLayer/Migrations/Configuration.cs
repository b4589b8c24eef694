/*
 * Configures Entity Framework migrations for KregDbContext. It turns on automatic migrations and
 * allows them to lose data. Seed runs after the migrations and works in a fixed order. First it
 * upserts the database-info and about rows. Then it upserts four users with three roles each.
 * Last, it runs SQL script files that create a stored procedure, a trigger and an index.
 */
using System;
using System.Data.Entity.Migrations;
using System.IO;
using KREG.DataLayer.Context;
using KREG.Models;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Common.Settings;

namespace KREG.DataLayer.Migrations
{
    internal sealed class Configuration : DbMigrationsConfiguration<KregDbContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
            // Without this setting, an automatic migration that would drop a column or table
            // holding data throws instead of running.
            AutomaticMigrationDataLossAllowed = true;
        }

        protected override void Seed(KregDbContext context)
        {
            // The AddOrUpdate changes are tracked and saved by the migrator after Seed returns.
            // The three script steps, in contrast, run on the database at once, one command each.
            // Seed runs on every database update, so every step must cope with being run again.
            AddInitialSettings(context);
            SeedInitialUsers(context);
            CreateStoredProcedures(context);
            CreateTriggers(context);
            CreateIndexes(context);
        }

        /// <summary>
        /// Skapa alla indexes som finns i projektets SQL-scripts
        /// </summary>
        /// <param name="context"></param>
        private static void CreateIndexes(IKregDbContext context)
        {
            // The scripts folder is found four directory levels above the application base
            // directory, so it depends on where the process runs from. File.ReadAllText throws if
            // the file is missing, and that aborts Seed. The file's whole text is sent as a single
            // command, so it cannot contain GO batch separators.
            var scriptFolder = AppDomain.CurrentDomain.BaseDirectory + "\\\\..\\\\..\\\\..\\\\..\\\\SQL Scripts\\\\Indexes";
            context.Database.ExecuteSqlCommand(File.ReadAllText(scriptFolder + "\\Index_Guid_On_KREG_INDIVID.sql"));
        }

        /// <summary>
        /// Skapa alla triggers som finns i projektets SQL-scripts
        /// </summary>
        /// <param name="context"></param>
        private static void CreateTriggers(IKregDbContext context)
        {
            var scriptFolder = AppDomain.CurrentDomain.BaseDirectory + "\\\\..\\\\..\\\\..\\\\..\\\\SQL Scripts\\\\Triggers";
            // This script runs on every seed, so it must handle a trigger that already exists.
            context.Database.ExecuteSqlCommand(File.ReadAllText(scriptFolder + "\\trSetPriority_KregSammansattUndersokning.sql"));
        }

        /// <summary>
        /// Skapa alla procedurer som finns i projektets SQL-scripts
        /// </summary>
        /// <param name="context"></param>
        private static void CreateStoredProcedures(IKregDbContext context)
        {
            var scriptFolder = AppDomain.CurrentDomain.BaseDirectory + "\\\\..\\\\..\\\\..\\\\..\\\\SQL Scripts\\\\StoredProcedures";
            context.Database.ExecuteSqlCommand(File.ReadAllText(scriptFolder + "\\spBackupKregDatabase.sql"));
        }

        /// <summary>
        /// Skapar eller uppdaterar rader i tabell KREG_DBINFO.
        /// </summary>
        /// <param name="context"></param>
        private static void AddInitialSettings(IKregDbContext context)
        {
            var settings = new KregSettings();

            // The row is matched on DbVersion. If a row with the current CompatibleDbVersion
            // exists, only its DbUppdaterad is refreshed; otherwise a new row is added. So each
            // new compatible version adds one row.
            context.KregDbinfo.AddOrUpdate(
                d => d.DbVersion,
                new KregDbinfo()
                {
                    DbUppdaterad = DateTime.Now,
                    DbVersion = settings.CompatibleDbVersion
                }
            );

            // With no identifier expression, AddOrUpdate matches on the entity key of KregAbout,
            // which this object does not set.
            context.KregAbout.AddOrUpdate(
                new KregAbout()
                {
                    AboutText = "About Kreg.",
                }
            );

        }

        /// <summary>
        /// Skapar eller uppdaterar rader i tabell ADW_Personer.
        /// </summary>
        /// <param name="context"></param>
        private static void SeedInitialUsers(IKregDbContext context)
        {
            // The same three role instances are shared by all four persons, so the change tracker
            // sees one entity per role and not four copies.
            var roleAdmin = new AdwRoll { RollId = 1, RollNamn = SessionRole.AdwAdmins.GetDisplayName() };
            var roleUser = new AdwRoll { RollId = 2, RollNamn = SessionRole.KregAnstallda.GetDisplayName() };
            var roleKraftaAdmin = new AdwRoll { RollId = 16, RollNamn = SessionRole.KregAdmins.GetDisplayName() };

            var adwPersUser1 = new AdwPerson { PersId = 1, PersFnamn = "Erik", PersEnamn = "Lind", PersAnvid = "ERLI0001", Tillganglig = "J" };
            adwPersUser1.AdwRolls.Add(roleAdmin);
            adwPersUser1.AdwRolls.Add(roleUser);
            adwPersUser1.AdwRolls.Add(roleKraftaAdmin);

            var adwPersUser2 = new AdwPerson { PersId = 2, PersFnamn = "Karin", PersEnamn = "Berg", PersAnvid = "KABE0002", Tillganglig = "J" };
            adwPersUser2.AdwRolls.Add(roleAdmin);
            adwPersUser2.AdwRolls.Add(roleUser);
            adwPersUser2.AdwRolls.Add(roleKraftaAdmin);

            var adwPersUser3 = new AdwPerson { PersId = 3, PersFnamn = "Nils", PersEnamn = "Holm", PersAnvid = "NIHO0003", Tillganglig = "J" };
            adwPersUser3.AdwRolls.Add(roleAdmin);
            adwPersUser3.AdwRolls.Add(roleUser);
            adwPersUser3.AdwRolls.Add(roleKraftaAdmin);

            var adwPersUser4 = new AdwPerson { PersId = 4, PersFnamn = "Sara", PersEnamn = "Ek", PersAnvid = "SAEK0004", Tillganglig = "J" };
            adwPersUser4.AdwRolls.Add(roleAdmin);
            adwPersUser4.AdwRolls.Add(roleUser);
            adwPersUser4.AdwRolls.Add(roleKraftaAdmin);

            // Persons are matched on PersAnvid, so a rerun updates the users with these ids
            // instead of inserting duplicates.
            context.AdwPersoner.AddOrUpdate(
                p => p.PersAnvid,
                adwPersUser1,
                adwPersUser2,
                adwPersUser3,
                adwPersUser4
            );
        }
    }
}
