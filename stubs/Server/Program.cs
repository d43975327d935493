// Starts the stand-in for the Dravotra server: dotnet run -- --urls URL [--data FILE]
Dravotra.Server.Stub.DravotraServer.Build(args).Run();
