// Engine members that the platform branch needs before the engine stand-in has them (none at present).
