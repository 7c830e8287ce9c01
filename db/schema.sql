-- The tables and columns that the cursors in src/ name. Dates are stored as text yyyy-MM-dd,
-- the form in which the data store writes them.
CREATE TABLE [IVA] (
  [IvaFecha] DATETIME NOT NULL PRIMARY KEY,
  [IvaTasaBasica] DECIMAL(5,2) NOT NULL
);

CREATE TABLE [FEFactura] (
  [EmpresaId] BIGINT NOT NULL,
  [FECabId] BIGINT NOT NULL,
  [FECabFechaResumen] DATETIME,
  [FECabEstadoFactura] CHAR(2),
  [FEFechaAlta] DATETIME,
  [FEFacturaEsExterna] SMALLINT
);

CREATE TABLE [ResumenPendiente] (
  [EmpresaId] BIGINT NOT NULL,
  [ResumenPendienteFecha] DATETIME NOT NULL,
  [ResumenPendienteGenerar] SMALLINT,
  [ResumenPendienteSecuencia] SMALLINT,
  [ResumenPendienteErrorAlGenerar] VARCHAR(2000),
  PRIMARY KEY ([EmpresaId], [ResumenPendienteFecha])
);

CREATE TABLE [ResumenPendienteHistorico] (
  [EmpresaId] BIGINT NOT NULL,
  [ResumenPendienteFecha] DATETIME NOT NULL,
  [ResumenHisoricoSecuencia] SMALLINT NOT NULL,
  [ResumenHistoricoXML] TEXT,
  [ResumenHistoricoEstado] CHAR(2),
  [ResumenHistoricoEnviadoDgi] SMALLINT,
  [ResumenHistoricoWSError] TEXT,
  [ResumenHistoricoWSRespuesta] TEXT,
  [ResumenHistoricoWSRespuestaCon] TEXT
);

CREATE TABLE [ResumenPendienteHistoricoMotiv] (
  [EmpresaId] BIGINT NOT NULL,
  [ResumenPendienteFecha] DATETIME NOT NULL,
  [ResumenHisoricoSecuencia] SMALLINT NOT NULL
);

CREATE TABLE [Resumen] (
  [EmpresaId] BIGINT NOT NULL,
  [RepFechaResumen] DATETIME NOT NULL,
  [RepSecEnvio] SMALLINT NOT NULL
);

CREATE TABLE [ResumenTipoComp] (
  [EmpresaId] BIGINT NOT NULL,
  [RepFechaResumen] DATETIME NOT NULL,
  [RepSecEnvio] SMALLINT NOT NULL
);

CREATE TABLE [ResumenTipoCompMontos] (
  [EmpresaId] BIGINT NOT NULL,
  [RepFechaResumen] DATETIME NOT NULL,
  [RepSecEnvio] SMALLINT NOT NULL
);

CREATE TABLE [ResumenTipoCompRangoUtil] (
  [EmpresaId] BIGINT NOT NULL,
  [RepFechaResumen] DATETIME NOT NULL,
  [RepSecEnvio] SMALLINT NOT NULL
);

CREATE TABLE [ResumenTipoCompRangoAnul] (
  [EmpresaId] BIGINT NOT NULL,
  [RepFechaResumen] DATETIME NOT NULL,
  [RepSecEnvio] SMALLINT NOT NULL
);
