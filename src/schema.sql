-- Remote store of Thoughts entries (Direct SQL Connection), one entry a name and day
CREATE TABLE entries (
	name            varchar(100) NOT NULL,
	entry_date      varchar(32)  NOT NULL,
	syncd           varchar(3)   NOT NULL,
	public_text     text,
	private_encrypt varchar(3),
	private_text    text,
	PRIMARY KEY (name, entry_date)
);
