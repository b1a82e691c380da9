namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Model;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.0-30225")]
    public sealed partial class Init : DbMigration, IMigrationMetadata
    {
        string IMigrationMetadata.Id
        {
            get { return "201712091612098_tachograph_pk"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return "H4sIAAAAAAAEAOydX+/btvOo+3evQtD7pshh/zAOsP2Bpum6tF1RO8AOUFzQEm1rk0WXkvvvdz/IpEVraGexZKctLwLEoktRFCk+HD0kRfKbbdV9Dk3ep6qXyRV5zueP93BztL8OZOJOv6Ldqw9XP40ufom2k+w8kpUyu3/pYxyVdJe/yjRDwEiKf8IqhqjboXZgSE9bw96DTAAWE+RfwBxZlC0RU1zTFIPKmAgkyGKG2HN4GGK9EUY7ZExRJYMFEkgzQ+wJvIx2jtHuGaKVayyrQIIoM8Se8NfR7jHaPUG7+bJdIEGMGWJP+Nto9wjtnqDdxgVdIEGw3AF7wt9Gu0do9wTtYoJocaCfIwCvQ3Kg+/nxT6rSdmTBxuQBD9ijWcZs12zw9iw9tLKod9uNQMlDFbPdMIh/pGwxGRSozFZQoIK7QMcojpsdetFA8LORjKksnDFpxuTXQDpAxmyX9Nkur+8qC1eeDuFeBSLdUr7Q5Hw+EAWAZ+sDrM1S3NPhKAQ8Wx9gbZbifhxHIeDZ+oBqsxT3gzgKAc/WB1abBXqYBmGY+DofUG2W4kUch4Bn6wOrzTI7SIMwSHxdDSg3S/EqjkPAs/UB1ua1Ajq8g0DHdxDo+A4CHd9BoOM7CHR8B4GO7yDQ8R0EOr6DQMd3EOj4DgId30Gg4zsIdHwHgY7vINDxAwQ6foBAxw8Q6PgBAh0/QKDjBwh0/ACBjh8g0PEDBDp+gEDHDxDo+AECHT9AoOMHCHT8AIGOHyDQDQgkuQGBJDcgkOQGBJLcgECSGxBIcgMCSW5AIMkNCCS5AYEk/wzk3ft3a+y+l7wzWt6nodv8hZAfj52GGAF4YhLAC5kAQSQCBJEIEEQiQBCJAEEkAgSRCBBEIkAQiQBBJAIEkQgQRCJAEIkAQSQCBJEIEEQiQBCJAIFuQCDZDQgkuQGBJDcgkOQGBJLcgECSGxBIcgMCSW5AIMkNCCT5RSDtTvOtA9UwoM1hSg7Tthsg/2/XQI4AWDLh6wswQQQJCBAkIECQgABBAgIECQgQJCBAkIAAQQICBAkIECQgQJCAAEECAgQJCBAkIECQgABBAgIECQgApA1pKSIgESBIRIAgEQGCRAQIEhEgSESAIBEBgkQECBIRIEhEgCARAYL0KJCHndqCAR0C2rInoNu6LZD/t0MgRwAomfD1BZggggQECBIQIEhAgCABAYIEBAgSECBIQIAgAQGCBAQIEhAgSECAIAEBggQECBIQIEhAgCABAYIEBACoDWkpIiARIEhEgCARAYJEBAgSESBIRIAgEQGCRAQIEhEgSESAIBEBgggECCIQIIhAgCACAYIIBAgiECCIQIAgAgGCCAQIIhAgiECAIAIBgggECCIQIIhAgCACAYIIBAgiECCIQIAgAgGACAQIIhAgiECAIAIBgggECCIQIIhAgCACAYIIBAgiECCIQIAgAgGACAQIIi4HOTw6LDmwFgN5OnIE4mnXQP7frYEcAbBkwtcXYIIIEhAgSECAIAEBggQECBIQIEhAgCABAYIEBAgSECBIQIAgAQGCBAQIEhAgSECAIAEBggQECBIQAEgb0lJEQCJAkIgAQSICBIkIECQiQJCIAEEiAgSJCBAkIkCQiABBIgIE6VEgg4f9AoKEBh29T0D7bxdB/t+ugRwBsGTC1xdgggQECBIQIEhAgCABAYIEBAgSECBIQIAgAQGCBAQIEhAgSECAIAEBggQECBIQIEhAgCABAYIEBAC4DWkpIiARIEhEgCARAYJEBAgSESBIRIAgEQGCRAQIEhEgSESAIBEBgkQECNKjQGYP+wUECQ06ep+A9t8ugvy/XQM5AmDJhK8vwAQRJCBAkIAAQQICBAkIECQgQJCAAEECAgQJCBAkIECQgABBAgIECQgQJCBAkIAAQQICBAkIEARIG9JSREAiQJCIAEEiAgSJCBAkIkCQiABBIgIEiQgQJCJAkIgAQSICBOlRIKOH/QKChAYdvU9A+28XQf7froEcAbBkwtcXYIIIEhAgSECAIAEBggQECBIQIEhAgCABAYIEBAgSECBIQIAgAQGCBAQIEhAgSECAIAEBggQECBIQAKA2pKWIgESAIBEBgjQhkFUyP7OV/6ud10ifGZLdX9ZUX7+HJrU6MpqQdTHXJ7xkXqzXP7r62kN2t7nczCPAz0y7YNAwFzLBlOR+pAIjpGDaL1BBMjkdALaCRPZ4PAN0BEklN0ywTMFRyg1TLFOwlHLDFMsULKXcMMUyBUspN0yxTMFSyg1TLFOwlHLDFMsULKXcMMUyBUspN0yxfAtk9LBfQJDQoKP3CWj/7SLI/9s1kCMAlkz4+gJMEEECAgQJCBAkIECQgABBAgIECQgQJCBAkIAAQQICBAkIECQgQJCAAEECAgQJCBAkIECQgABBAgIECQgApA1pKSIgESBIRIAgEQGCRAQIEhEgSESAIBEBgkQECBIRIEhEgCARAYI0KZBp1VcI3bnXwiRRlEuvmP3gYpQ32P9LIXjzGXN6Cd6kxG9q4ker8b9++a2/7G5/ucunQkeyUqb3L00MgmKKvo0KEUhy/QKoIIGcDgBbQSJ7PJ4BOoKkkhwmWKbgKOWGKZYpWEq5YYplCpZSbphimZ0lFN9td7a1gLKFlB7Ehuz3h7o5ANlCSg9iwwBUOkogoVXGbNfVArR/eGbbqqtO637ar1kRWR0JO1hUEYOvTPubVAq6XY6dGIxSbphL7CABAYIEBAgSECBIQIAgAQGCBAQIEhAgSECAIAEBggQECBIQIEhAgCABAYIEBAgSECBIQID8zyfIWkVdPcP+Dp6ErAYQyN5Y9KAZoPbAe6B8hCMHQEnEFcEhH0AQEyBIQIAgAQGCBAQIEhAgyPegUJJnpyb4hjO6Hoz/q5XXSJ8Zkt1f1lRfv4cmtToymkzW25eD9PdHut2mqwNkd5vLzfUBeJqpChGM0UyIMp1vc8AQSZj2C/QF0wLSDbhgsST7/TmgI1hKuaGCZQqWUm6oYJmCpZQbKlimYCnlhgqWKVhKuaGCZQqWUm6oYJmCpZQbqlh+CCQ8aojHGgD5oYHkx/S2fzybg4UfGkh+TD9wBaQkAgQIEBAgQOAHCAgQICBAgAABAQIEBAgQECBAQIAAAQICBAgIECAgQIDABwh8gMAHCHyAwAcIfIDABwh8gMAHCHyAwAcIfIDABwh8gMAHCHyAwC8A2X88WnGQAC2bJ0BqZb4ByD/WJpAjAJZM+PoCTBBBAgIECQgQJCBAkIAAQQICBAkIECQgQJCAAEECAgQJCBAkIECQgABBAgIECQgQJCBAkIAAQQICAL8CUhLBAQgCBMECggQECBIQIEhAgCABAf1C/n1wgKCAAUF6A/lXawP5v001ihwBsGTC1xdgggj6Ggj60TwA/D/TABLIEQBLJnx9ASaIIAEBggQECBIQIEhAgCABAYIEBAgSECBIQIAgAQGCBAQIEhAgSECAIAEBggQECBIQAMg/UJaaABNEkAABAQICBAkIECQgQJCAAEECAgQJCBAkIECQgABBAgIECQgQJCBAkIAAQQICBAkIECQgQOAHCPyGCPyGCPyGCPyGCPyGCPyGCPyGCPyGCPyGCPyGCPyGCPyGCPwGgV8ynjhbcKBJQFbOTEDktK9AhPNvE8gRAEsmfH0BJoggAQGCBAQIEhAgSECAIAEBggQECBIQIEhAgCABAYIEBAgSECBIQIAgAQGCBAQIEhAAiAjSUkRAIkCQiABBIgIEiQgQJCJAkIgAQSICBIkIECQiQJCIAEEiAgTpUSCzwQFBQoOOb7r6gTSBHAGwZMLXF2CCCPoaCPrRPAD8N9MAEsgRAEsmfH0BJoggAQGCBAQIEhAgSECAIAEBggQECBIQIEhAgCABAYIEBAgSECBIQIAgAQGCBAQIEhAAIDKkpYiARIAgEQGCRAQIEhEgSESAIBEBgkQECBIRIEhEgCARAYJEBPjYIGyv7FHw0K7wtfvHp9UwWZzWp3nEssbYZP1jGU7YEh5gEpCVMxMQOe0rEOH8/xbIEQBLJnx9ASaIIAEBggQECBKop16gd2FW2X2BBjI/WyKyTsVrVLxGxWssvEbFayy8RsVrLLxGxWssvEbFayy8BsVring+3oKAhCphJIW1Ifte0OJFdIYaubQ8P+utQVkI6E5acBO/KIFBZyWaAk7/wDy99aLEB0AAA==";
        }
        
        public override void Up()
        {
            CreateTable(
                "dbo.ActionEntries",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ActionID = c.Int(nullable: false),
                        Param = c.Int(nullable: false),
                        Description = c.String(),
                        Param2 = c.String(),
                        PersonnelCompetenceID = c.String(),
                        EntryID = c.String(),
                        Serialized = c.Binary(storeType: "image"),
                        CreatedAt = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        ModifiedAt = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Comment = c.String(),
                    })
                .PrimaryKey(t => t.ID);
            
            CreateTable(
                "dbo.Actions",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Description = c.String(),
                        DescriptionLong = c.String(),
                        Created = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Modified = c.DateTime(precision: 7, storeType: "datetime2"),
                        Synced = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.Actions");
            DropTable("dbo.ActionEntries");
        }
    }
}
