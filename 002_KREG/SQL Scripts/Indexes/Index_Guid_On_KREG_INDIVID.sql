-- Non-unique: additive individuals share the Guid of their main individual.
IF NOT EXISTS (SELECT 1 FROM sys.indexes WHERE name = N'IX_KREG_INDIVID_Guid' AND object_id = OBJECT_ID(N'dbo.KREG_INDIVID'))
    CREATE NONCLUSTERED INDEX IX_KREG_INDIVID_Guid ON dbo.KREG_INDIVID (Guid);
