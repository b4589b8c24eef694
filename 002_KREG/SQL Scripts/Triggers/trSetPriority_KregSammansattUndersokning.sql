-- New combined surveys go last: each inserted row gets PRIORITET one past the current maximum.
IF OBJECT_ID(N'dbo.trSetPriority_KregSammansattUndersokning', N'TR') IS NULL
    EXEC (N'CREATE TRIGGER dbo.trSetPriority_KregSammansattUndersokning ON dbo.KREG_SAMMANSATT_UNDERSOKNING AFTER INSERT AS
BEGIN
    SET NOCOUNT ON;
    UPDATE s SET PRIORITET = m.MaxPrioritet + n.Nr
    FROM dbo.KREG_SAMMANSATT_UNDERSOKNING s
    JOIN (SELECT ID, ROW_NUMBER() OVER (ORDER BY ID) AS Nr FROM inserted) n ON n.ID = s.ID
    CROSS JOIN (SELECT ISNULL(MAX(PRIORITET), 0) AS MaxPrioritet FROM dbo.KREG_SAMMANSATT_UNDERSOKNING
                WHERE ID NOT IN (SELECT ID FROM inserted)) m;
END');
