// Stand-in for the platform API server: starts the in-memory server built by Server.Create.
PlatformServer.Server.Create(args).Run();
